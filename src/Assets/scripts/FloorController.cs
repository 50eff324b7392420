using UnityEngine;

public class FloorController : MonoBehaviour
{
    DestroyAfterTime destroyAfterTime;

    // Use this for initialization
    void Start ()
    {
        // Caches the DestroyAfterTime on the same object; this is null if none is attached.
        destroyAfterTime = this.gameObject.GetComponent<DestroyAfterTime>();
    }
	
	// Update is called once per frame
	void Update ()
    {
  
    }
}
