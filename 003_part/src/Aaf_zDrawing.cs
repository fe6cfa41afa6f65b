/*
 * Shows the canvas and line generator objects when the sequence initialises. It hides both again
 * when the component is disabled or DisableCanvas is called, and clears the drawn lines before the
 * generator is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Aaf_zDrawing : Sequence
{
    [SerializeField] GameObject canvas;
    [SerializeField] GameObject lineGenerator;

    internal override void OnInitialise()
    {
        canvas.SetActive(true);
        lineGenerator.SetActive(true);
    }

    private void OnDisable()
    {
        canvas.SetActive(false);
        lineGenerator.GetComponent<LineGenerator>().DestroyLines();
        lineGenerator.SetActive(false);
    }

    public void DisableCanvas()
    {
        canvas.SetActive(false);
        lineGenerator.GetComponent<LineGenerator>().DestroyLines();
        lineGenerator.SetActive(false);
    }


}
