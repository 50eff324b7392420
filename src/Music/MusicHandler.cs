/*
 * Plays the musics array as a playlist. It starts at a random track and moves to the next,
 * wrapping, each time the source stops. Volume is set every frame to globalVolume*musicVolume*2.
 * Each release of keypad plus or minus changes musicVolume by 0.1.
 */
using UnityEngine;

public class MusicHandler : MonoBehaviour {

    AudioSource audioSource;
    public AudioClip[] musics;
    private int currentMusic;

	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
        // The int overload of Random.Range excludes its upper bound, so the index always lies
        // within the array.
        currentMusic = Random.Range(0, musics.Length);
	}
	
	// Update is called once per frame
	void Update () {
        audioSource.volume = Global.globalVolume*Global.musicVolume*2;

        if (Input.GetKeyUp(KeyCode.KeypadPlus)) {
            Global.musicVolume += 0.1f;
        }

        if (Input.GetKeyUp(KeyCode.KeypadMinus)) {
            Global.musicVolume -= 0.1f;
        }



        if (!audioSource.isPlaying) {
            audioSource.clip = musics[currentMusic];
            audioSource.Play();

            // The index advances right after the track starts, so currentMusic always holds the
            // next track to play.
            currentMusic++;

            if (currentMusic >= musics.Length) {
                currentMusic = 0;
            }
        }
	}
}
