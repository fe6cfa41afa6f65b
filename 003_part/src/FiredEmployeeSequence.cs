/*
 * Accepts any choice index and performs no action when started.
 */
using UnityEngine;

public class FiredEmployeeSequence : MonoBehaviour, IBackgroundActivity
{

    public void StartActivity(int choiceIndex)
    {
       
    }
}
