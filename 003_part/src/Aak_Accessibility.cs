/*
 * Each answer handler forwards to the accessibility manager's IBackgroundActivity with a fixed
 * choice index: NotReally sends 0, KindOf sends 1 and VeryMuchSo sends 2.
 */
using UnityEngine;

public class Aak_Accessibility : Sequence
{
    public GameObject accessibilityManager;

    public void NotReally()
    {
        accessibilityManager.GetComponent<IBackgroundActivity>().StartActivity(0);
    }

    public void KindOf()
    {
        accessibilityManager.GetComponent<IBackgroundActivity>().StartActivity(1);

    }

    public void VeryMuchSo()
    {
        accessibilityManager.GetComponent<IBackgroundActivity>().StartActivity(2);

    }

}
