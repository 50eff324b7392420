/*
 * Fills one player's status texts from the shared player slot at index while that player exists,
 * and blanks them otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitStatSetter : MonoBehaviour
{
    public Text name;
    public Text points;

    public int index;

    public Text life;
    public Text reload;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Global.playerNumber >= index)
        {
            name.text = Global.playerDataContainers[index].name;
            points.text = "Score:" + Global.playerDataContainers[index].points;

            string lf = "";
            // There is one symbol per point of maxHealth: filled hearts for remaining health and
            // hollow ones for the rest, so 3 of 5 gives three filled and two hollow.
            for(int i=0;i<Global.playerDataContainers[index].maxHealth;i++)
            {
                if(i<Global.playerDataContainers[index].health)
                {
                    lf += "♥\uFE0F";
                } else
                {
                    lf += "♡";
                }
            }
            life.text = lf; 

            string rl = "";
            // There is one character per reload point: '|' where its position is below health and
            // '-' otherwise, so reload 4 with health 2 gives '||--'.
            for (int i = 0; i < Global.playerDataContainers[index].reload; i++)
            {
                if (i < Global.playerDataContainers[index].health)
                {
                    rl += "|";
                }
                else
                {
                    rl += "-";
                }
            }
            reload.text = rl;
        } else
        {
            name.text = "";
            points.text = "";
            life.text = "";
            reload.text = "";
        }
	}
}
