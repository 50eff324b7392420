using UnityEngine;

public class DestroyOutside : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Removes this object when it collides with one tagged tag_outsideDestroyer.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag== "tag_outsideDestroyer")
        {
            Destroy(this.gameObject);
        }
    }
}
