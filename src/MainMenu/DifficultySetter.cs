/*
 * Lets the user cycle the global difficulty by clicking this object. A left-click release steps
 * forward and a right-click release steps back, wrapping over the names of Global.Difficulty. Each
 * frame the stored int is cast to the enum and written to Global.difficulty, so the cast relies on
 * the enum values running 0 to n-1.
 */
using UnityEngine;

public class DifficultySetter : MonoBehaviour {

    private Global.Difficulty difficulty;


    public Collider collider;
    private Ray ray;
    public Camera mainCam;
    public TextMesh text;

    public int player;

    public int playerControlInt;

    // Use this for initialization
    void Start() {


    }

    // Update is called once per frame
    void Update() {

        // The label is set before difficulty is refreshed, so it shows the previous frame's value.
        text.text = difficulty.ToString();


        difficulty = (Global.Difficulty)playerControlInt;

        Global.difficulty = difficulty;




        ray = mainCam.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonUp(1)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    playerControlInt--;

                    if (playerControlInt < 0) {
                        // Wraps backward: with three enum names, stepping back from 0 gives 2.
                        playerControlInt = System.Enum.GetNames(typeof(Global.Difficulty)).Length - 1;
                    }
                }

            }

        }

        if (Input.GetMouseButtonUp(0)) {
            RaycastHit[] hits = Physics.RaycastAll(mainCam.ScreenPointToRay(Input.mousePosition), 10000f);


            foreach (var hit in hits) {
                if (hit.collider.gameObject == gameObject) {
                    playerControlInt++;

                    if (playerControlInt >= System.Enum.GetNames(typeof(Global.Difficulty)).Length) {
                        // Wraps forward: stepping past the last name returns to 0.
                        playerControlInt = 0;
                    }
                }

            }

        }


    }
}
