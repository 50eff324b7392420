using UnityEngine;

public class randomSphereDirection : MonoBehaviour {
    public float speed = 10f;

    // Use this for initialization
    void Start ()
    {
         // Applies one push in a random direction at start, with strength scaled by speed.
         this.GetComponent<Rigidbody>().AddRelativeForce(Random.onUnitSphere * speed); // adds the amount of force got.
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
