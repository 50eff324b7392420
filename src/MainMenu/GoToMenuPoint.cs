/*
 * While the left button is held over this object, sets Global.menuCameraPlace to gotoCameraPoint,
 * which MenuCameraMover reads. Physics.Raycast returns only the nearest hit, so a collider in
 * front blocks it.
 */
using UnityEngine;

public class GoToMenuPoint : MonoBehaviour {

    public Collider collider;
    Ray ray;
    RaycastHit hit;
    public int gotoCameraPoint;

    public Camera mainCam;
    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        ray = mainCam.ScreenPointToRay(Input.mousePosition);

        if(Physics.Raycast(ray, out hit)) {
            if (hit.collider.gameObject == gameObject) {

                if (Input.GetMouseButton(0)) {
                    Global.menuCameraPlace = gotoCameraPoint;
                }
            }
        }
	}
}
