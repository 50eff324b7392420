using UnityEngine;

public class MenuFunctions : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void backToGame()
    {
        Global.inGameMenuOn = false;
    }

    public void backToMainMenu()
    {
        Global.menuCameraPlace = 1;
        Global.gameStartStarted = false;
        // Restores normal time scale so the menu runs at full speed whatever gameplay left it at.
        Time.timeScale = 1;
        Global.inGame = false;
        Global.inGameMenuOn = false;
    }
}
