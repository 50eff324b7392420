using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour
{

    public Text joystick01;
    public Text joystickVertical01;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Both axis names must be defined in the Input Manager for these reads to work.
        joystick01.text = "Joyhorizontal"+Input.GetAxis("Joyhorizontal");
        joystickVertical01.text = "Joyvertical" + Input.GetAxis("Joyvertical");

    }
}
