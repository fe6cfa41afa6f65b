/*
 * Activates the coin object first, then starts its background activity with choice 0.
 */
using UnityEngine;

public class Aal_CoinFlip : Sequence
{
    [SerializeField] GameObject coinFlip;

    public void CoinFlip()
    {
        coinFlip.SetActive(true);
        coinFlip.GetComponent<IBackgroundActivity>().StartActivity(0);
    }
   
}
