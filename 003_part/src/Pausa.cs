/*
 * Pauses the game on Escape by showing pauseMenu, setting Time.timeScale to zero, freeing the
 * cursor and pausing the music. Reanudar reverses each step and locks the cursor. The static
 * pausedGame lets other code read the state and stops Escape from pausing twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pausa : MonoBehaviour
{
    public static bool pausedGame;
    public AudioSource musica;
    public bool pause;
    public GameObject pauseMenu;

    void Start()
    {
        // Static fields outlive scene loads, so this clears a pause left over from an earlier
        // scene.
        pausedGame = false;
        Cursor.visible = false;

        pause = pausedGame;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && pausedGame == false)
        {
            Pausar();
        }
    }
    public void Pausar()
    {
        pauseMenu.SetActive(true);
        Time.timeScale = 0f;
        pausedGame = true;
        pause = true;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        musica.Pause();
    }

    public void Reanudar()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
        pausedGame = false;
        pause = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        musica.UnPause();
    }
}
