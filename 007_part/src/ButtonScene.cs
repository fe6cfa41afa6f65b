/*
 * Button actions that load a scene by name or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScene : MonoBehaviour
{
    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void Quitting()
    {
        Application.Quit();
    }
}
