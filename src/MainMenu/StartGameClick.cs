/*
 * Starts the game while the left button is held over this object. It triggers TextClosing, moves
 * the menu camera to place 2, sets gameStartStarted and clears inGameMenuOn. Once started,
 * startTime accumulates, and after more than 0.7 s Global.inGame becomes true. startTime resets to
 * 0 whenever no start is underway.
 */
using UnityEngine;

public class StartGameClick : MonoBehaviour {

    public Collider collider;
    Ray ray;
    RaycastHit hit;

    public Camera mainCam;

    private float startTime;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        ray = mainCam.ScreenPointToRay(Input.mousePosition);

        


        if (Global.gameStartStarted) {
            // The check runs before the increment, so inGame is set on the first frame after the
            // accumulated time has passed 0.7 s.
            if (startTime > 0.7f) {
                Global.inGame = true;
            }

            startTime += Time.deltaTime;
        }
        else
        {
            startTime = 0f;
        }
        

        if (Physics.Raycast(ray, out hit)) {
            if (hit.collider.gameObject == gameObject) {

                if (Input.GetMouseButton(0)) {

                    TextClosing.start();
                    Global.menuCameraPlace = 2;
                    Global.gameStartStarted = true;

                    Global.inGameMenuOn = false;
                }
            }
        }


    }

    
}
