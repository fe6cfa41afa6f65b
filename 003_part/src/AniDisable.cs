/*
 * Hides the GameObject this component is on whenever DisableAni is called.
 */
using UnityEngine;

public class AniDisable : MonoBehaviour
{
    public void DisableAni()
    {
        this.gameObject.SetActive(false);
    }
}
