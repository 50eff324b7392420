/*
 * Plays one-shot sounds by creating a temporary object with an AudioSource, starting the clip and
 * scheduling the object's destruction once the clip ends, then returning the source. Volume is
 * scaled by the shared sound volume and a fixed base of 0.4.
 */
using UnityEngine;

public static class SoundPlayer
{
    private static float volBasic = 0.4f;
	public static AudioSource PlayClipWithVolume(AudioClip clip,Vector3 pos,float volume)
    {
        GameObject temporaryAudioHost = new GameObject("TempAudio");

        temporaryAudioHost.transform.position = pos;

        AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();

        audioSource.clip = clip;
        audioSource.volume = Global.soundVolume*volume*volBasic;
        audioSource.Play();

        // Pitch is left at its default of 1, so the clip length is the play time.
        Object.Destroy(temporaryAudioHost, clip.length);

        return audioSource;
    }

    public static AudioSource PlayClipWithPitch(AudioClip clip, Vector3 pos,float pitch)
    {
        // Passing the same value twice fixes the pitch at (1 + pitch) × 0.3.
        return PlayClipWithRandomPitch(clip,pos,new Vector2(pitch,pitch));
    }

    public static AudioSource PlayClipWithRandomPitch(AudioClip clip, Vector3 pos,Vector2 pitch)
    {
        GameObject temporaryAudioHost = new GameObject("TempAudio");

        temporaryAudioHost.transform.position = pos;

        AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();

        // A range of ±0.2 gives a pitch from 0.24 to 0.36.
        audioSource.pitch = (1+Random.Range(pitch.x, pitch.y)) * 0.3f;
        audioSource.clip = clip;
        audioSource.volume = Global.soundVolume*volBasic;
        audioSource.Play();

        // Dividing by pitch matches the slowed playback, so a 1 s clip at pitch 0.3 plays for
        // about 3.3 s.
        Object.Destroy(temporaryAudioHost, clip.length / audioSource.pitch);

        return audioSource;
    }

    public static AudioSource PlayClipWithRandomPitch(AudioClip clip, Vector3 pos, Vector2 pitch,float vol)
    {
        GameObject temporaryAudioHost = new GameObject("TempAudio");

        temporaryAudioHost.transform.position = pos;

        AudioSource audioSource = temporaryAudioHost.AddComponent<AudioSource>();

        audioSource.pitch = (1 + Random.Range(pitch.x, pitch.y)) * 0.3f;
        audioSource.clip = clip;
        audioSource.volume = Global.soundVolume * volBasic*vol;
        audioSource.Play();

        Object.Destroy(temporaryAudioHost, clip.length / audioSource.pitch);

        return audioSource;
    }
}
