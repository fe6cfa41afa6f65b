/*
 * Subscribes in Start to GameInput's typing event, and on each event plays one of three typing
 * clips picked at random through AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TypingSound : MonoBehaviour
{
    [SerializeField] AudioClip typing1;
    [SerializeField] AudioClip typing2;
    [SerializeField] AudioClip typing3;

    private void Start()
    {
        GameInput.instance.OnTyping += Instance_OnTyping;
    }

    private void Instance_OnTyping()
    {
        // The integer overload of Random.Range excludes the upper bound, so index is 1, 2 or 3 and
        // the default branch is never reached.
        int index = Random.Range(1, 4);

        AudioClip currentClip = null;

        switch (index)
        {
            case 1:
                currentClip = typing1;
                break;

            case 2:
                currentClip = typing2;
                break;

            case 3:
                currentClip = typing3;
                break;

            default:
                Debug.LogError("Invalid random index.");
                break;
        }

        // Skips playback when the chosen clip field is unassigned.
        if(currentClip != null)
        {
            AudioManager.Instance.PlaySound(currentClip);
        }
    }

}
