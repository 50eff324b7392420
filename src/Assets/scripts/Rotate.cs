/*
 * Spins an object by accumulating Euler angles at 110 × speed × r degrees per second on each axis,
 * after a random initial offset of up to randomX, randomY and randomZ degrees.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float speed=1;
    public float rX;
    public float rY;
    public float rZ;

    public float mX;
    public float mY;
    public float mZ;

    public float randomX;
    public float randomY;
    public float randomZ;

    // Use this for initialization
    void Start ()
    {
        // Update overwrites this with mX, mY and mZ, so only the random offsets added to those
        // below carry over.
        transform.localEulerAngles = new Vector3(transform.eulerAngles.x + Random.Range(0, randomX), transform.eulerAngles.y + Random.Range(0, randomY), transform.eulerAngles.z + Random.Range(0, randomZ));

        mX += 1 * Time.deltaTime * 110 * speed * rX + Random.Range(0, randomX);
        mY += 1 * Time.deltaTime * 110 * speed * rY+ Random.Range(0, randomY);
        mZ += 1 * Time.deltaTime * 110 * speed * rZ + Random.Range(0, randomZ);
    }
	
	// Update is called once per frame
	void Update ()
    {
        mX += 1*Time.deltaTime * 110*speed*rX;
        mY += 1 * Time.deltaTime * 110 * speed * rY;
        mZ += 1 * Time.deltaTime * 110 * speed * rZ;
        transform.localEulerAngles = new Vector3(mX, mY, mZ);
    }
}
