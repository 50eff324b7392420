/*
 * Eases this camera toward one of three anchor objects chosen by Global.menuCameraPlace (0, 1 or
 * 2). Any other value leaves the camera in place.
 */
using UnityEngine;

public class MenuCameraMover : MonoBehaviour {

    public GameObject camPoint01;
    public GameObject camPoint02;
    public GameObject camPoint03;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Global.menuCameraPlace == 0) {
            // Each frame covers a fraction deltaTime*3 of the remaining gap: about 5% at 60 fps.
            // The camera therefore slows as it nears the anchor.
            gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, camPoint01.transform.position, Time.deltaTime *3);
        }

        if (Global.menuCameraPlace == 1) {
            gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, camPoint02.transform.position, Time.deltaTime * 3);
        }

        if (Global.menuCameraPlace == 2) {
            gameObject.transform.position = Vector3.Slerp(gameObject.transform.position, camPoint03.transform.position, Time.deltaTime * 3);
        }

	}
}
