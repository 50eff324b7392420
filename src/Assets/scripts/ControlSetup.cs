/*
 * Maps one player's chosen control scheme to input queries. Each key query calls setKeys first, so
 * the key fields are resolved from control on every call and a change to control takes effect at
 * once. Joystick queries check the Joyhorizontal and Joyvertical axes with a 0.1 dead zone before
 * any key check.
 */
using UnityEngine;

public class ControlSetup : MonoBehaviour
{
    public Global.PlayerControl control;

    KeyCode left;
    KeyCode right;
    KeyCode shoot;
    KeyCode accelerate;
    KeyCode throwweapon;

    /// <summary>
    /// Seconds since this component started updating; the joystick direction checks compare it with
    /// -0.1.
    /// </summary>
    float axisTime=0;

    /// <summary>
    /// Joystick players get only a label; keyboard players get a multi-line list of their five
    /// bound keys.
    /// </summary>
    public string getControlsInString()
    {
        if(control== Global.PlayerControl.Joystick1)
        {
            return "Joystick: ";
        }

        setKeys();

        return "Left: " + left + "\nRight: " + right+ "\nAccelerate: " + accelerate +

        "\nShoot: " + shoot + "\nThrow weapon: " + throwweapon;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        axisTime += Time.deltaTime;
    }

    /// <summary>
    /// Each keyboard scheme has its own block. For Joystick1 no block matches, so the key fields
    /// keep their previous values, which are KeyCode.None until a keyboard scheme is set.
    /// </summary>
    public void setKeys()
    {
        if (control == Global.PlayerControl.Keyboard1)
        {
            left = KeyCode.LeftArrow;
            right = KeyCode.RightArrow;
            shoot = KeyCode.Space;
            accelerate = KeyCode.UpArrow;
            throwweapon = KeyCode.LeftControl;
        }

        if (control == Global.PlayerControl.Keyboard2)
        {
            left = KeyCode.A;
            right = KeyCode.D;
            shoot = KeyCode.E;
            accelerate = KeyCode.W;
            throwweapon = KeyCode.Q;
        }

        if (control == Global.PlayerControl.Keyboard3)
        {
            left = KeyCode.F;
            right = KeyCode.H;
            shoot = KeyCode.Y;
            accelerate = KeyCode.T;
            throwweapon = KeyCode.R;
        }

        if (control == Global.PlayerControl.Keyboard4)
        {
            left = KeyCode.J;
            right = KeyCode.L;
            shoot = KeyCode.O;
            accelerate = KeyCode.I;
            throwweapon = KeyCode.U;
        }

        if (control == Global.PlayerControl.Keyboard5)
        {
            left = KeyCode.Keypad4;
            right = KeyCode.Keypad6;
            shoot = KeyCode.Keypad8;
            accelerate = KeyCode.Keypad9;
            throwweapon = KeyCode.Keypad7;
        }
    }

    public bool pushedAccelerate()
    {
        if (control == Global.PlayerControl.Joystick1)
        {
            // Readings within 0.1 of zero count as not pressed; a negative vertical reading counts
            // as accelerate.
            if(Mathf.Abs(Input.GetAxis("Joyvertical")) < 0.1f)
            {
                return false;
            }

            if (Input.GetAxis("Joyvertical") < 0)
            {
                return true;
            }
        }

        setKeys();

        return Input.GetKey(accelerate);
    }

    /// <summary>
    /// There is no joystick branch, so the throw key is read for every scheme.
    /// </summary>
    public bool pushedThrow()
    {
        setKeys();
        return Input.GetKey(throwweapon);
    }

    public bool pushedRight()
    {
        if (control == Global.PlayerControl.Joystick1)
        {
            if (Mathf.Abs(Input.GetAxis("Joyhorizontal")) < 0.1f)
            {
                return false;
            }

            if (axisTime > -0.1f && Input.GetAxis("Joyhorizontal") > 0)
            {
                return true;
            }
        }

        setKeys();

        return Input.GetKey(right);
    }

    public bool pushedLeft()
    {
        if (control == Global.PlayerControl.Joystick1)
        {
            if (Mathf.Abs(Input.GetAxis("Joyhorizontal")) < 0.1f)
            {
                return false;
            }

            if (axisTime > -0.1f && Input.GetAxis("Joyhorizontal") < 0)
            {
                return true;
            }
        }

        setKeys();
        return Input.GetKey(left);
    }

    public bool pushedShoot()
    {
        // A joystick player always reports shoot as held.
        if (control == Global.PlayerControl.Joystick1)
        {
            return true;
        }

        setKeys();
        return Input.GetKey(shoot);
    }
}
