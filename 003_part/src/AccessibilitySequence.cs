/*
 * Reacts to an accessibility choice. Choice 0 does nothing, and choice 1 shows the video player
 * and slides this object to the destination's x over six seconds.
 */
using DG.Tweening;
using UnityEngine;


public class AccessibilitySequence : MonoBehaviour, IBackgroundActivity
{
    public GameObject videoPlayer;
    public Transform destination;

    public void StartActivity(int choiceIndex)
    {

        // Any other index, including 2, matches neither branch and has no effect.
        if (choiceIndex == 0)
        {
            return;
        }
        if (choiceIndex == 1)
        {
            videoPlayer.SetActive(true);
            transform.DOMoveX(destination.position.x, 6);

        }
    }
}
