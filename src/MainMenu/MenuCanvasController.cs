/*
 * Drives the menu canvas each frame. The exit button shows only at camera place 0, the options
 * panel follows Global.inGameMenuOptionsOn, and the title hides once the game start has begun. A
 * tooltip follows the mouse and shows the control description of whichever PlayerControlSetter is
 * under the cursor. exit() quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuCanvasController : MonoBehaviour {

    public GameObject title;
    public GameObject options;
    public Text toolitp;
    public GameObject exitButton;

	// Use this for initialization
	void Start () {
        
	}

    public void exit() {
        Application.Quit();
    }
	
	// Update is called once per frame
	void Update () {
        if (Global.menuCameraPlace == 0) {
            exitButton.active = true;
        }
        else
        {
            exitButton.active = false;
        }

        toolitp.rectTransform.position = Input.mousePosition;

        options.active = Global.inGameMenuOptionsOn;


        title.active = !Global.gameStartStarted;


        // Cleared each frame so the tooltip is empty when nothing is hovered. If several setters
        // are hovered, the last one found wins.
        toolitp.text = "";

        var pscs = GameObject.FindGameObjectsWithTag("PlayerControlSetter");

        for (int i = 0; i < pscs.Length; i++) {
            if (pscs[i].GetComponent<PlayerControlSetter>().isMouseOver()) {
                toolitp.text = pscs[i].GetComponent<PlayerControlSetter>().getControlInText();
            }
        }
    }
}
