using UnityEngine;

/// <summary>
/// Base of the office sequences. A sequence starts when its object is switched on, and
/// OnInitialise runs then.
/// </summary>
public class Sequence : MonoBehaviour
{
    private void OnEnable()
    {
        OnInitialise();
    }

    internal virtual void OnInitialise()
    {
    }
}
