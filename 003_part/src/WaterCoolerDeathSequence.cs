/*
 * Forwards the yes and no buttons to the target's IBackgroundActivity as choice 0 and choice 1
 * respectively.
 */
using UnityEngine;

public class WaterCoolerDeathSequence : Sequence
{
    public GameObject waterCoolerDeathGuy;

    public void OnYesBtn()
    {
        waterCoolerDeathGuy.GetComponent<IBackgroundActivity>().StartActivity(0);
    }

    public void OnNoBtn()
    {
        waterCoolerDeathGuy.GetComponent<IBackgroundActivity>().StartActivity(1);
    }

}
