/*
 * Shows or hides a passed UI object, letting buttons open and close panels.
 */
using UnityEngine;

public class ButtonCanvas : MonoBehaviour
{
    public void Open(GameObject objectCanva)
    {
        objectCanva.gameObject.SetActive(true);
    }

    public void Close(GameObject objectCanva)
    {
        objectCanva.gameObject.SetActive(false);
    }
}
