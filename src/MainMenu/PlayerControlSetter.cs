/*
 * Lets a player pick a control scheme by clicking this object. A left-click release steps forward
 * and a right-click release steps back, wrapping over Global.PlayerControl. Each frame the chosen
 * value is written to Global.playerDataContainers[player], where player is a zero-based index.
 * isMouseOver and getControlInText serve MenuCanvasController's tooltip: the second copies the
 * current scheme into controlSetup and returns its text description.
 */
using UnityEngine;

public class PlayerControlSetter : MonoBehaviour {
    private Global.PlayerControl playerControl;

    public Collider collider;
    private Ray ray;
    public Camera mainCam;
    public TextMesh text;

    public int player;

    public int playerControlInt;

    public ControlSetup controlSetup = new ControlSetup();

    // Use this for initialization
    void Start() {
        // Start replaces the instance made by the field initializer, so controlSetup starts
        // without state carried in from serialization.
        controlSetup = new ControlSetup();

    }

    public bool isMouseOver() {
        // RaycastAll detects this object even when other colliders lie in front of it.
        RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


        foreach (var hit in hits) {
            if (hit.collider.gameObject == gameObject) {
               return true;
            }

        }

        return false;
    }

    public string getControlInText() {
        // The scheme must be assigned before asking for its description, or the text would
        // describe a stale scheme.
        controlSetup.control = playerControl;

        return controlSetup.getControlsInString();
    }

    // Update is called once per frame
    void Update() {
        
        // The label is set before playerControl is refreshed, so it lags one frame behind a click.
        text.text = playerControl.ToString();


        playerControl = (Global.PlayerControl)playerControlInt;

        Global.playerDataContainers[player].playerControl = playerControl;




        ray = mainCam.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonUp(1)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    playerControlInt--;

                    if (playerControlInt < 0) {
                        // Wraps backward to the last enum member when stepping below 0.
                        playerControlInt = System.Enum.GetNames(typeof(Global.PlayerControl)).Length - 1;
                    }
                }

            }

        }

        if (Input.GetMouseButtonUp(0)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    playerControlInt++;

                    if (playerControlInt >= System.Enum.GetNames(typeof(Global.PlayerControl)).Length) {
                        // Wraps forward to 0 when stepping past the last enum member.
                        playerControlInt = 0;
                    }
                }

            }

        }


    }
}
