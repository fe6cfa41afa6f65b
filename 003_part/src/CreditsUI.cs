/*
 * Wires the credits buttons in Awake: one loads the scene named in the serialized field, and the
 * other quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreditsUI : MonoBehaviour
{
    [SerializeField] Button mainMenuBtn;
    [SerializeField] Button exitBtn;
    [SerializeField] string scene;

    private void Awake()
    {
        mainMenuBtn.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(scene);
        });

        exitBtn.onClick.AddListener(() =>
        {
            // Application.Quit has no effect while running inside the Unity editor.
            Application.Quit();
        });
    }
}
