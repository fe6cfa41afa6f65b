/*
 * Coroutine that assigns the loop clip to this object's AudioSource, waits until its audio data is
 * loaded, then plays after the given delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Musica : MonoBehaviour
{
    public AudioClip musicaLoop;
    IEnumerator PlayMusicWithDelay( float segundos)
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.clip = musicaLoop;
        audio.Stop();
        // Waiting for the load first makes the delay count from when the clip is ready.
        yield return new WaitUntil(() => audio.clip.loadState == AudioDataLoadState.Loaded);
        yield return new WaitForSeconds(segundos);
        audio.Play();
    }
}
