/*
 * Lets a sequence hide its UI panel when DeactivatePanel is called.
 */
using UnityEngine;

public class Aaj_SpotTheDifference : Sequence
{
    [SerializeField] GameObject uiPanel;

    public void DeactivatePanel()
    {
        uiPanel.SetActive(false);
    }

}
