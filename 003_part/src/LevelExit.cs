/*
 * Opens the level-complete screen and calls its Popup when an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour
{
    public GameObject levelCompleteScreen;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            levelCompleteScreen.SetActive(true);
            levelCompleteScreen.GetComponent<LevelCompleteScreen>().Popup();
        }
    }
}
