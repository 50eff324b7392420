using UnityEngine;

public class Mover : MonoBehaviour
{
    public float shiftX;
    public float shiftY;
    public float shiftZ;

    // Use this for initialization
    void Start ()
    {
	
	}
	

	// Update is called once per frame
	void Update ()
    {
        // At gameSpeed 1 and playersSpeed 4, shiftZ 0.01 moves four units per second.
        float mult = Time.deltaTime * 100;

        transform.Translate(
          shiftX * Global.gameSpeed * Global.playersSpeed * mult,
          shiftY * Global.gameSpeed * Global.playersSpeed * mult,
          shiftZ * Global.gameSpeed * Global.playersSpeed * mult);
	}
}
