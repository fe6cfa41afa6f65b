/*
 * Plays the game's sounds on three AudioSources. audioSource carries gunfire, reload and speech
 * sounds; bgm carries the background music; horrorSource carries the san and jump-scare clips. Gun
 * and voice share one source, so starting one replaces the other, and StopSpeak silences whichever
 * is playing.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;


public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private AudioClip gunFire;

    [SerializeField]
    private AudioClip reload;

    [SerializeField]
    private AudioClip speak;

    [SerializeField]
    private AudioClip monsterSpeak;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioSource bgm;

    [SerializeField]
    private AudioSource horrorSource;

    [SerializeField]
    private AudioClip san;

    [SerializeField]
    private AudioClip jumpScare;

    public void SanSound()
    {
        this.horrorSource.time = 0f;
        this.horrorSource.clip = san;
        this.horrorSource.Play();
    }

    public void jumpScareSound()
    {
        this.horrorSource.Stop();
        this.horrorSource.time = 0f;
        this.horrorSource.clip = jumpScare;
        this.horrorSource.Play();
        // Also stops the music and the shared effect source, so only the scare clip is heard.
        this.bgm.Stop();
        this.audioSource.Stop();
    }

    public void StartBGM()
    {
        this.bgm.Play();
    }

    public void StopBGM()
    {
        this.bgm.Stop();
    }

    public void FireGunSound()
    {
        this.audioSource.time = 0f;
        this.audioSource.clip = gunFire;
        this.audioSource.Play();
    }

    public void ReloadGunSound()
    {
        this.audioSource.time = 0f;
        this.audioSource.clip = reload;
        this.audioSource.Play();
    }

    public void SpeakAWord()
    {
        this.audioSource.time = 0f;
        this.audioSource.clip = speak;
        // Seeks to a random point in the voice clip on each call, so each typed character sounds
        // different. For example, a 2 s clip may resume anywhere from 0 to 2 s.
        this.audioSource.time = UnityEngine.Random.Range(0f, this.audioSource.clip.length);
        // Plays only when the source is stopped, so calls every 0.025 s move the playhead without
        // restarting playback.
        if(!this.audioSource.isPlaying)
            this.audioSource.Play();
    }

    public void SpeakMWord()
    {
        this.audioSource.time = 0f;
        this.audioSource.clip = monsterSpeak;
        this.audioSource.time = UnityEngine.Random.Range(0f, this.audioSource.clip.length);
        if(!this.audioSource.isPlaying)
            this.audioSource.Play();
    }

        public void StopSpeak()
    {
        this.audioSource.Stop();
    }

}
