/*
 * Freezes the game at the end of the level, shows the final time, and reloads the scene on
 * restart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelCompleteScreen : MonoBehaviour
{
    public Timer timer;

    public void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // timeScale is global and survives the scene load, so it must be set back to 1.
        Time.timeScale = 1;
    }

    public void Popup()
    {
        Time.timeScale = 0;
        Player.inputEnabled = false;
        // The time text must sit on child index 2.
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = timer.GetTimerString();
    }
}
