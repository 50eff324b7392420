/*
 * Cycles Global.playerNumber, a zero-based index, on clicks over this object. A left-click release
 * adds one and a right-click release subtracts one, wrapping within menuPoints.Length. Each frame
 * only the menu points up to that index stay active.
 */
using UnityEngine;

public class PlayerNumberSetter : MonoBehaviour {
    private Global.PlayerControl playerControl;

    public Collider collider;
    private Ray ray;
    private RaycastHit hit;

    public Camera mainCam;
    public TextMesh text;

    public int player;

    public int playerControlInt;

    public GameObject[] menuPoints;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        for (int i = 0; i < menuPoints.Length; i++) {

            menuPoints[i].active=true;
            // Example: playerNumber 1 keeps points 0 and 1 active and turns off the rest.
            if (i > Global.playerNumber) {
                menuPoints[i].active = false;
            }

        }

        // Shown one-based, so index 1 reads "Player Number: 2".
        text.text = "Player Number: " + (Global.playerNumber+1);

        playerControl = (Global.PlayerControl)playerControlInt;
        ray = mainCam.ScreenPointToRay(Input.mousePosition);

        // Only the nearest hit counts, because Physics.Raycast returns a single hit. The two
        // checks cast separately, one per mouse button.
        if (Physics.Raycast(ray, out hit)) {

            if (hit.collider.gameObject == gameObject) {
                if (Input.GetMouseButtonUp(0)) {
                    Global.playerNumber += 1;

                    if (Global.playerNumber > menuPoints.Length-1) {
                        Global.playerNumber = 0;
                    }
                }

            }

        }

        if (Physics.Raycast(ray, out hit)) {

            if (hit.collider.gameObject == gameObject) {
                if (Input.GetMouseButtonUp(1)) {
                    Global.playerNumber -= 1;

                    if (Global.playerNumber < 0) {
                        // Wraps backward to the last menu point.
                        Global.playerNumber = menuPoints.Length-1;
                    }
                }

            }

        }
    }
}
