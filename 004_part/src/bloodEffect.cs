/*
 * Calls BeingDie on manager's current prisoner, which posts that prisoner's death note if its id
 * is listed.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class bloodEffect : MonoBehaviour
{
    public void Dead() 
    {
        manager.Instance.currentPrisoner.BeingDie();
    }
}
