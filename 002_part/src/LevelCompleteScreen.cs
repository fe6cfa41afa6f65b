using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pieces that make up the level complete screen that pops up when the level is completed
/// </summary>
public class LevelCompleteScreen : MonoBehaviour
{
	public Timer timer;
	public void RestartLevel()
	{
		Player.inputEnabled = true;
		// Always loads the "Testing" scene, whichever level is running.
		SceneManager.LoadScene("Testing");
	}

	public void Popup()
	{
		Player.inputEnabled = false;
		gameObject.SetActive(true);
		// The second child must hold a UI Text component.
		transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = timer.GetTimerString();
	}
}
