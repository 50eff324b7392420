using UnityEngine;

public class Modulo : MonoBehaviour
{
    public int modulo;

    // Start is called before the first frame update
    void Start()
    {
        // A modulo of 0 always keeps the object. Otherwise it is kept only when createPeriod is a
        // nonzero multiple, e.g. modulo 3 keeps it at 3, 6, 9.
        if (modulo != 0)
        {
            if (Global.createPeriod % modulo != 0 || Global.createPeriod == 0)
            {
                Destroy(gameObject);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
