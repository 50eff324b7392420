/*
 * Drives menu visuals from Global state. While Global.inGame is set, it blinks the play text at a
 * shrinking interval and counts down the timer that later hides blueImage. Every frame it shows
 * the main menu or the options panel according to Global.menuPart, which setToOptions and
 * setToMain change.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour
{
    public Text playButton;

    private float blink;

    public Image blueImage;

    float blinkTime=0.3f;

    float blueTime = 1.5f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public GameObject mainMenu;

    public GameObject options;

    // Update is called once per frame
    void Update()
    {
        if (Global.inGame)
        {
            blink += Time.deltaTime;

            if (blink > blinkTime)
            {
                // Each toggle shortens the interval by 0.03 s. Starting from 0.3 s it reaches zero
                // after about ten toggles, and from then on the text is forced visible.
                playButton.enabled = !playButton.enabled;
                blinkTime -= 0.03f;
                blink = 0;
            }

            if (blinkTime <= 0)
            {
                playButton.enabled = true;
            }

            blueTime -= Time.deltaTime;
        }

        if (blueTime < 0)
        {
            blueImage.enabled = false;
        }

        if (Global.menuPart == 0)
        {
            mainMenu.active = true;
            options.active = false;
        }

        if (Global.menuPart == 1)
        {
            mainMenu.active = false;
            options.active = true;
        }
    }

    public void setToOptions()
    {
        Global.menuPart = 1;
    }

	public void setToMain()
    {
        Global.menuPart = 0;
    }
}
