/*
 * Syncs the in-game canvas with shared state each frame: it is visible only in game, the in-game
 * menu follows its flag, the high-score banner shows while its timer counts down, and the score
 * text is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    public Canvas canvas;
    public GameObject ingameMenu;

    public Image hiscoreTime;
    public Text hiscoreText;

    public TextClosing textClosing;

    // Use this for initialization
    void Start ()
    {
    }

 

    public void animateHiscore()
    {
        textClosing.animate();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Removes the Camera component from any camera not tagged MainCamera or MenuCamera.
        foreach(Camera cam in Camera.allCameras)
        {
            if(cam.tag!="MainCamera" && cam.tag != "MenuCamera")
            {
                Destroy(cam);
            }
        }

        ingameMenu.SetActive(Global.inGameMenuOn);

        if(!ingameMenu.active && Global.inGameMenuOn)
        {
            ingameMenu.active = true;
        }

        canvas.enabled = Global.inGame;

        hiscoreTime.enabled = (Global.hiscoreTime > 0);

        // Setting hiscoreTime to N shows the banner for about N seconds.
        Global.hiscoreTime = Global.hiscoreTime - Time.deltaTime;
        hiscoreText.text = "HIGH SCORE:" + Global.hiscore;
    }
}
