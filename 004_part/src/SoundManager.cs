/*
 * Scene-wide singleton that names the game's sound hooks; every method body is empty, so each call
 * returns at once without playing anything.
 */
using UnityEngine;
using UniRx;

public class SoundManager : Singleton<SoundManager>
{
    public void SanSound() 
    {
    
    }

    public void jumpScareSound() 
    {

    }

    public void StartBGM() 
    {

    }

    public void StopBGM() 
    {

    }

    public void FireGunSound() 
    {

    }

    public void ReloadGunSound() 
    {

    }

    public void SpeakAWord() 
    {

    }

    public void SpeakMWord() 
    {
        
    }

    public void StopSpeak() 
    {

    }
}
