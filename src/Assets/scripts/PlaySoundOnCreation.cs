using UnityEngine;
using UnityEngine.UI;

public class PlaySoundOnCreation : MonoBehaviour
{
    public AudioClip audioClipToPlay;

	// Use this for initialization
	void Start ()
    {
        // Plays the clip once at start, at the world origin, with a small random pitch.
        SoundPlayer.PlayClipWithRandomPitch(audioClipToPlay,new Vector3(0,0,0),new Vector2(-0.2f,0.2f));
    }
	
	// Update is called once per frame
	void Update ()
    {
  
    }
}
