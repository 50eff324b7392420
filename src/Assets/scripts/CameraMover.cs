/*
 * Sets the camera's rotation and field of view each frame from shared game state: a yaw that eases
 * toward the current lane, a sway driven by speed, random jitter while the shake timer runs, and a
 * wider view at higher speed.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {
    public Camera cam;
    float movementSpinX;
    float movementSpinY;
    float movementSpinZ;
    float movementSpinAmount;
    public float spinAmount=0.4f;
    float originalFieldOfView;

    public float turnAmount;

    // Use this for initialization
    void Start ()
    {
        originalFieldOfView = cam.fieldOfView;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Eases toward currentLane - 2.5 at one unit per second; the default lane 8 gives 5.5,
        // which becomes 38.5 degrees of yaw below.
        if (turnAmount < Global.currentLane - 2.5f)
        {
            turnAmount += Time.deltaTime;
        }

        if (turnAmount > Global.currentLane - 2.5f)
        {
            turnAmount -= Time.deltaTime;
        }
		
        float additionalShakeY = 0;
        float additionalShakeZ = 0;
        float additionalShakeX = 0;

        if(Global.cameraShake>0)
        {
            // The integer Random.Range is used, so each jitter is a whole degree from -2 to 1.
            additionalShakeY = Random.Range(-2, 2);
            additionalShakeZ = Random.Range(-2, 2);
            additionalShakeX = Random.Range(-2, 2);
            Global.cameraShake -= Time.deltaTime;
        }

        movementSpinAmount += Global.gameSpeed*Time.deltaTime * Global.playersSpeed;
        movementSpinX = Mathf.Sin(movementSpinAmount*0.91f) * spinAmount;
        movementSpinY = Mathf.Sin(movementSpinAmount * (-1.2f)) * spinAmount;
        movementSpinZ = Mathf.Sin(movementSpinAmount * 1.04f) * spinAmount;

        var d = this.gameObject.transform.rotation.eulerAngles;
        var q = Quaternion.Euler(d.x+ movementSpinX +additionalShakeX, movementSpinY + turnAmount*7 + additionalShakeY, d.z+ movementSpinZ + additionalShakeZ);
        // The default speed product of 4 gives the original view minus 1.5.
        cam.fieldOfView = originalFieldOfView+((Global.gameSpeed * Global.playersSpeed) - 5) * 1.5f;
        cam.transform.rotation = q;
    }
}
