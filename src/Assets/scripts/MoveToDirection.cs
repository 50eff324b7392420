using UnityEngine;

public class MoveToDirection : MonoBehaviour
{
    public float moveX;
    public float moveY;
    public float moveZ;

    // Use this for initialization
    void Start ()
    {
	
	}
	

	// Update is called once per frame
	void Update ()
    {
        // Moves a fixed amount per frame, not per second, so speed follows the frame rate.
        transform.Translate(moveX, moveY, moveZ);
	}
}
