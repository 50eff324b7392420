using UnityEngine;

public class BackgroundBehaviour : MonoBehaviour
{
    float baseSpeed;
    float baseSizeX;
    float baseSizeY;
    float baseSizeZ;

    // Use this for initialization
    void Start ()
    {
        baseSizeX = transform.localScale.x;
        baseSizeY = transform.localScale.y;
        baseSizeZ = transform.localScale.z;

        baseSpeed = Global.gameSpeed;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Resets the scale to its starting value every frame, undoing any change made elsewhere.
        transform.localScale = new Vector3(baseSizeX, baseSizeY, baseSizeZ);
	}
}
