/*
 * Stores the chosen level in the static level field and loads that level's scene. Keypad Enter or
 * Space starts level 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{

	public static int level;

    // Update is called once per frame
    void Update()
    {
		if (Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown (KeyCode.Space)) {
			playLevel1 ();
		}
    }

	public void playLevel1()
	{
		// Static, so the value outlives the scene load.
		level = 1;
		SceneManager.LoadScene(0);
	}

	public void playLevel2(){
		level = 2;
		SceneManager.LoadScene (2);
	}

	public void playLevel3(){
		level = 3;
		SceneManager.LoadScene (3);
	}

	public void QuitGame()
	{
		Application.Quit();
	}
}
