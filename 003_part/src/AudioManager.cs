using UnityEngine;

/// <summary>
/// Plays the games' sounds: the bubble game's three sources, and any clip handed to PlaySound on
/// this object's own audio source.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AudioSource bubblePopSound;
    public AudioSource bubbleHitSound;
    public AudioSource fishCaughtSound;

    public void PlaySound(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
