/*
 * Activates as many player objects as Global.playerNumber allows and gives each PlayerController
 * its slot index every frame. Escape pauses or resumes the game by switching Time.timeScale.
 */
using UnityEngine;

public class PlayersController : MonoBehaviour
{
    public GameObject[] players;

    public float timeSpan;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<PlayerController>().control = i + 1;
        }
    }


    // Update is called once per frame
    void Update()
    {
        timeSpan += Time.unscaledDeltaTime*3;
        for (int i = 0; i < players.Length; i++)
        {
            // Player i is hidden only when i is greater than playerNumber, so playerNumber 1 keeps
            // players 0 and 1 active.
            if (i > Global.playerNumber)
            {
                players[i].SetActive(false);
            }
            else
            {
                players[i].SetActive(true);
            }

            players[i].GetComponent<PlayerController>().Player = i ;

        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Global.inGameMenuOn = !Global.inGameMenuOn;
        }

        if (Global.inGameMenuOn)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
