/*
 * Turns off this object's Animator, halting its animation; a missing Animator throws.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class AniDisable : MonoBehaviour
{
    public void DisableAni() 
    {
        this.GetComponent<Animator>().enabled = false;
    }
}
