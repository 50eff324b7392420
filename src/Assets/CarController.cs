/*
 * Animates a player's car each frame from its PlayerController and shared Global values. It spins
 * the wheels, steers the front wheels, leans the whole body and adds a small sinusoidal wobble,
 * and it sets engine pitch and volume. movementDirection and laneIndex decide whether steering
 * builds up or returns toward zero. The isSlowing and isSpeeding flags show or hide the effect
 * objects. Angles are accumulated in fields across frames and only written to the car's own
 * transform at the end of Update.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
   

    public PlayerController playerController;

    public Transform[] wheels;

    public Transform[] wheelsToControl;


    public GameObject[] slowDownAppearers;
    public GameObject[] speedUpAppearers;

    float wheelSpin = 0;

    /// <summary>
    /// Yaw lean of the body in degrees. It moves toward plus or minus maxWholeCarRotation at 200
    /// degrees per second while steering.
    /// </summary>
    float wholeCarRotation;

    public float maxWheelRotation = 60;

    public float maxWholeCarRotation;

    public float whelRotationSpeed = 500;

    public float wheelSpinAmount;

    public float wheelsToControlRotation = 0;

    float carSpeed = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void setRotation(Vector3 vec)
    {
    }

    float movementSpinX;
    float movementSpinY;
    float movementSpinZ;
    float movementSpinAmount;

    float turnSound;

    public AudioSourceController audioSourceController;

    // Update is called once per frame
    void Update()
    {

       // Pitch rises with speed and shifts 0.04 per unit of turnSound; playersSpeed 50 with
       // turnSound 0.5 gives 50*0.02 + 0.5*0.04 = 1.02.
       audioSourceController.audioSource.pitch  = Global.playersSpeed * 0.02f + turnSound* 0.04f;    
       audioSourceController.audioSource.volume  = Global.globalVolume * 0.001f;

        for (int i = 0; i < wheels.Length;i++)
        {
            Quaternion qut = Quaternion.Euler(wheelSpin, 0, 90);
            wheels[i].transform.localRotation = qut;
        }




        for (int i = 0; i < slowDownAppearers.Length; i++)
        {
            slowDownAppearers[i].SetActive(playerController.isSlowing);
        }
        for (int i = 0; i < speedUpAppearers.Length; i++)
        {
            speedUpAppearers[i].SetActive(playerController.isSpeeding);
        }


        // The wobble phase advances faster as game and player speed rise; it is never wrapped and
        // keeps growing.
        movementSpinAmount += Time.deltaTime*20*carSpeed*Global.gameSpeed*Global.playersSpeed;

        float spinPart = 0.3f;

        movementSpinX = Mathf.Sin(movementSpinAmount)* spinPart;
        movementSpinY = Mathf.Sin(movementSpinAmount*0.8f) * spinPart;
        movementSpinZ = Mathf.Sin(movementSpinAmount*1.04f)*spinPart;

        wheelSpin += wheelSpinAmount*Time.deltaTime*Global.gameSpeed*0.1f*Global.playersSpeed;

        if (wheelSpin > 360)
        {
            wheelSpin = 0;
        }
        if (wheelSpin < 0)
        {
            wheelSpin = 360;
        }



        for (int i = 0; i < wheels.Length; i++)
        {
            Quaternion qut = Quaternion.Euler(wheelSpin, 0, 90);
            wheels[i].transform.localRotation = qut;
        }

        // Only the world Y angle is replaced; X and Z are read back from the current rotation so
        // rotation on those axes is kept.
        for (int i = 0; i < wheelsToControl.Length; i++)
        {
            Vector3 eulers = wheelsToControl[i].transform.rotation.eulerAngles;

            Quaternion qut = Quaternion.Euler(eulers.x, wheelsToControlRotation, eulers.z);
            wheelsToControl[i].transform.rotation = qut;
        }

        // In the first or last lane, a steer input in either direction straightens the car instead
        // of leaning it.
        bool outOfRange = false;
        if(playerController.laneIndex == 0|| playerController.laneIndex == playerController.lanes.Length-1)
        {
            outOfRange = true;
        }

        if (playerController.movementDirection == PlayerController.MovementDirection.GoLeft && !outOfRange)
        {
            if (turnSound < 1)
            {
                turnSound += Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            }
            if (wheelsToControlRotation > -maxWheelRotation)
            {
                wheelsToControlRotation -= whelRotationSpeed * Time.deltaTime;
            }
            if (wholeCarRotation > -maxWholeCarRotation)
            {
                wholeCarRotation -= 200 * Time.deltaTime;
            }
        }
        if (playerController.movementDirection == PlayerController.MovementDirection.GoRight && !outOfRange)
        {
            if (turnSound > -1)
            {
                turnSound -= Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            }
                
            if (wheelsToControlRotation < maxWheelRotation)
            {
                wheelsToControlRotation += whelRotationSpeed*Time.deltaTime;
            }

            if (wholeCarRotation < maxWholeCarRotation)
            {
                wholeCarRotation += 200 * Time.deltaTime;
            }
        }

        // Both checks of each pair run in the same frame, so a value that steps past zero is
        // pushed back by the other check; the values hover near zero rather than landing on it.
        if ((playerController.movementDirection == PlayerController.MovementDirection.GoRight ||
            playerController.movementDirection == PlayerController.MovementDirection.GoLeft)&& outOfRange)
        {
            if (turnSound > 0)
            {
                turnSound -= Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            } 
            if (turnSound < 0)
            {
                turnSound += Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            }
            if (wheelsToControlRotation < 0)
            {
                wheelsToControlRotation += whelRotationSpeed * Time.deltaTime;
            }

            if (wheelsToControlRotation > 0)
            {
                wheelsToControlRotation -= whelRotationSpeed * Time.deltaTime;
            }

            if (wholeCarRotation < 0)
            {
                wholeCarRotation += 200 * Time.deltaTime;
            }

            if (wholeCarRotation > 0)
            {
                wholeCarRotation -= 200 * Time.deltaTime;
            }
        }

        if (playerController.movementDirection == PlayerController.MovementDirection.Stay)
        {
            if (turnSound > 0)
            {
                turnSound -= Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            }
            if (turnSound < 0)
            {
                turnSound += Time.deltaTime * Global.gameSpeed * Global.playersSpeed;
            }
            if (wheelsToControlRotation < 0)
            {
                wheelsToControlRotation += whelRotationSpeed * Time.deltaTime;
            }

            if (wheelsToControlRotation > 0)
            {
                wheelsToControlRotation -= whelRotationSpeed * Time.deltaTime;
            }

            // When going straight, the body yaw eases out instead of stepping; at 60 fps each
            // frame removes a third of the remaining angle.
            wholeCarRotation = Mathf.Lerp(wholeCarRotation, 0, Time.deltaTime *20);


        }

        // The wobble is applied on every axis, the lean is added to the Y wobble, and the body
        // rolls by minus a tenth of the steering angle, so steering 60 degrees rolls it -6.
        Quaternion qutCar = Quaternion.Euler(movementSpinX, wholeCarRotation + movementSpinY, movementSpinZ- (wheelsToControlRotation * 0.1f));
        gameObject.transform.rotation = qutCar;
    }
}
