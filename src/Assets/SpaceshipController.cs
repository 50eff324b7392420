/*
 * Sound and motion for a ship model. Engine pitch follows Global.playersSpeed, the ship banks on
 * local Z toward plus or minus 45 degrees while its PlayerController steers and back to 0 while
 * staying, and the accelerator jets show only while isSpeeding is set.
 */
using UnityEngine;

public class SpaceshipController : MonoBehaviour
{
    public PlayerController playerController;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public GameObject accelaratorJets;
    float rotY =0;

    public AudioSourceController audioSourceController;
    // Update is called once per frame
    void Update()
    {


        audioSourceController.audioSource.pitch = (Global.playersSpeed)*0.055f ;
        audioSourceController.audioSource.volume = Global.globalVolume *1.4f;

        if (playerController.movementDirection == PlayerController.MovementDirection.GoLeft)
        {
            // Lerp with deltaTime*3 closes about 5% of the gap per frame at 60 fps, so the bank
            // eases in and never quite reaches 45. Accelarate matches no branch and holds the
            // current angle.
            rotY = Mathf.Lerp(rotY, -45, Time.deltaTime*3);
        }
        if (playerController.movementDirection == PlayerController.MovementDirection.GoRight)
        {
            rotY = Mathf.Lerp(rotY, 45, Time.deltaTime * 3);
        }
        if (playerController.movementDirection == PlayerController.MovementDirection.Stay)
        {
            rotY = Mathf.Lerp(rotY, 0, Time.deltaTime * 3);
        }

        if (!playerController.isSpeeding)
        {
            accelaratorJets.active=false;
        }
        if (playerController.isSpeeding)
        {
            accelaratorJets.active = true;
        }
        Vector3 rotation = transform.localEulerAngles;
        rotation.z = rotY;
        transform.localEulerAngles = rotation;
    }
}
