/*
 * Swaps the attached Button's sprite between botonHigh and botonNoHigh as the pointer enters and
 * leaves, using the Button fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonHigh : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Button boton;
    public Sprite botonHigh, botonNoHigh;
    void Start()
    {
        boton = GetComponent<Button>();
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        boton.image.sprite = botonHigh;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        boton.image.sprite = botonNoHigh;
    }
}
