/*
 * Registers the main menu handlers in Awake: start loads the scene named by the serialized string,
 * and exit quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{

    [SerializeField] Button startBtn;
    [SerializeField] Button exitBtn;
    [SerializeField] string scene;

    private void Awake()
    {
        startBtn.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(scene);
        });

        exitBtn.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }
}
