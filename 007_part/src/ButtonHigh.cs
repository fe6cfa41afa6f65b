/*
 * Swaps this object's Image sprite between two assigned sprites when given pointer enter and exit
 * events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonHigh : MonoBehaviour
{
    public Sprite botonHigh;
    public Sprite botonNoHigh;

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Needs an Image component on the same object.
        this.gameObject.GetComponent<Image>().sprite = botonHigh;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.gameObject.GetComponent<Image>().sprite = botonNoHigh;
    }
}
