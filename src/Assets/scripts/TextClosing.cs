/*
 * Shrinks the object's height from its scale at Start down to zero over closeTime seconds. Calling
 * the static start() raises a shared counter, and each started instance sees the change on its
 * next Update and replays the shrink from full size.
 */
using UnityEngine;

public class TextClosing : MonoBehaviour
{
    public float closeTime = 2;

    static int starts;
    int startsSeen;

    Vector3 size;
    float closing;

    // Use this for initialization
    void Start()
    {
        size = transform.localScale;
        startsSeen = starts;
    }

    public void animate()
    {
        closing = closeTime;
        transform.localScale = size;
    }

    public static void start()
    {
        starts++;
    }

    // Update is called once per frame
    void Update()
    {
        if (startsSeen != starts)
        {
            startsSeen = starts;
            animate();
        }

        if (closing > 0)
        {
            closing -= Time.deltaTime;
            if (closing < 0)
            {
                closing = 0;
            }
            transform.localScale = new Vector3(size.x, size.y * closing / closeTime, size.z);
        }
    }
}
