/*
 * Restores a time scale of 1 and a visible cursor before loading a named scene, which undoes what
 * Pausar sets; Quitting exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScene : MonoBehaviour
{
    public void LoadScene(string name)
    {
        Time.timeScale = 1f;
        Cursor.visible = true;
        SceneManager.LoadScene(name);
    }

    public void Quitting()
    {
        Application.Quit();
    }
}
