/*
 * Shows or hides whichever GameObject a UI event passes in.
 */
using UnityEngine;

public class ButtonCanvas : MonoBehaviour
{
    public void Open(GameObject objectCanva)
    {
        objectCanva.SetActive(true);
    }
    public void Close(GameObject objectCanva)
    {
        objectCanva.SetActive(false);
    }
}
