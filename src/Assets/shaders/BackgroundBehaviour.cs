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
        float scaleChange = 0f;

        transform.localScale = new Vector3(baseSizeX + scaleChange, baseSizeY+scaleChange, baseSizeZ+scaleChange);
	}
}
