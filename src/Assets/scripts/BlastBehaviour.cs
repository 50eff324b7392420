/*
 * Plays a randomly pitched sound once on spawn if sound is on, then each frame pushes the object
 * along its own z axis.
 */
using UnityEngine;

public class BlastBehaviour : MonoBehaviour {
    public float moveX;
    public float moveY;
    public float moveZ;
    public AudioClip audioClip;
    public int player;

    // Use this for initialization
    void Start()
    {
        if (Global.soundOn)
        {
            SoundPlayer.PlayClipWithRandomPitch(audioClip, new Vector3(0, 0, 0), new Vector2(-0.2f, 0.2f));
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Speed is 10 × playersSpeed + moveZ units per second, so playersSpeed 4 and moveZ 0 give
        // 40.
        float toMove = Time.deltaTime * 10;

        float additional = Global.playersSpeed * toMove;

        transform.Translate(new Vector3(0, 0, additional + Time.deltaTime*moveZ));
    }
}
