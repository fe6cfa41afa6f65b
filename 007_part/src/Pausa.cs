/*
 * Pauses and resumes the game by freezing or restoring time, pausing or playing the music, and
 * showing or hiding the pause menu.
 */
using UnityEngine;

public class Pausa : MonoBehaviour
{
    /// <summary>
    /// Static, so the value is shared by every instance and readable without a reference.
    /// </summary>
    public static bool pausedGame;
    public AudioSource musica;

    public bool pause;
    public GameObject pauseMenu;


    public void Pausar()
    {
        musica.Pause();
        // Zero timeScale halts scaled time, so physics and WaitForSeconds stop too.
        Time.timeScale = 0f;
        pausedGame = true;
        pause = true;
        pauseMenu.SetActive(true);
    }

    public void Reanudar()
    {
        musica.Play();
        Time.timeScale = 1.0f;
        pausedGame = false;
        pause = false;
        pauseMenu.SetActive(false);
    }
}
