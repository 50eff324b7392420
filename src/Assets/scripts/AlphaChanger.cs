using UnityEngine;
using UnityEngine.UI;
public class AlphaChanger : MonoBehaviour
{

    public Image img;
    // Use this for initialization

    public int dir;
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        Color colorA= img.color;
        // Fades alpha at one unit per second, but only once the game has started.
        if (img.color.a > 0 && Global.gameStarted>0)
        {
            colorA.a -= Time.deltaTime;
        }

        img.color = colorA;
    }
}
