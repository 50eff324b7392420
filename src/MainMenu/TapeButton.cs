/*
 * Slides a tape out while the cursor hovers over this object and back when it leaves, with a sound
 * once per hover. On a left-click release at camera place 0, type 0 plays the start clip, moves
 * the camera to place 1, turns options off and clears inMenu. Type 1 turns options on instead.
 * tapeFront is visible only while hovered.
 */
using UnityEngine;

public class TapeButton : MonoBehaviour {

    public GameObject tape;
    public GameObject tapeFront;

    public Camera mainCam;

    private Vector3 v3Original;

    private float pullOut;
 
    private Ray ray;
    private RaycastHit hit;

    public int index;

    public AudioClip clip;
    public AudioClip clipStart;

    private bool pulled;
    private bool pulls;

    public int type; //0 start; 1 options

    // Use this for initialization
    void Start () {
        tapeFront.SetActive(false);
        // Records this object's start position; the tape is placed relative to it on every frame.
        v3Original = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // Tape x is the original x minus pullOut*2.45, so a full pullOut of 3 shifts it about 7.35
        // units.
        tape.transform.position = new Vector3(v3Original.x - pullOut*2.45f, v3Original.y, v3Original.z);

        ray = mainCam.ScreenPointToRay(Input.mousePosition);
        // RaycastAll lets the hover register even when other colliders sit in front of this
        // object.
        RaycastHit[] hits = Physics.RaycastAll(ray);

        bool raycastHitThis = false;

        foreach (var hit in hits) {
            if (hit.collider.gameObject == gameObject) {
                raycastHitThis = true;
            }
        }
        

        if (raycastHitThis) {
            if (Input.GetMouseButtonUp(0)) {

                if (type == 0 && Global.menuCameraPlace == 0) {
                    SoundPlayer.PlayClipWithVolume(clipStart, new Vector3(0, 0, 0), 0.1f);
                    Global.menuCameraPlace = 1;

                    Global.inGameMenuOptionsOn = false;
                    Global.inMenu = false;
                }

                if (type == 1 && Global.menuCameraPlace == 0) {
                    SoundPlayer.PlayClipWithVolume(clipStart, new Vector3(0, 0, 0), 0.1f);
                    Global.inGameMenuOptionsOn = true;
                }

            }

            tapeFront.SetActive(true);

            if (!pulled) {
                pulled = true;
            }

            if (pullOut < 3) {

                // pulls makes the slide sound play once per hover. It resets when the cursor
                // leaves.
                if (!pulls) {
                    SoundPlayer.PlayClipWithVolume(clip, new Vector3(0, 0, 0), 0.1f);
                    pulls = true;
                }

                // The tape slides at 20 units of pullOut per second. Because the check comes
                // before the step, the last step can end slightly above 3.
                pullOut += Time.deltaTime * 20;
                


                
            }
        } else {
            pulls = false;
            if (pullOut > 0f) {
                // Retracts at the same rate. The last step can end slightly below 0.
                pullOut -= Time.deltaTime * 20;
            }
            tapeFront.SetActive(false);
        }


    }
}
