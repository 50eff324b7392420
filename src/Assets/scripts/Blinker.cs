/*
 * Toggles a target object on and off, keeping it shown for onTime seconds and hidden for offTime
 * seconds, with the timer reset at each switch.
 */
using UnityEngine;
using UnityEngine.UI;
public class Blinker : MonoBehaviour
{
    public float time;
    public float onTime = 1;
    public float offTime = 1;
    public bool visible;
    public GameObject blinkingObject;
    public GameObject options;

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
         // The state is applied before the timer is checked, so each switch shows up one frame
         // later.
         blinkingObject.active = visible;
          time += Time.deltaTime;
        if (visible && time > onTime)
        {
            visible = false;
            time = 0;
        }

        if (!visible && time > offTime)
        {
            visible = true;
            time = 0;
        }
    }
}
