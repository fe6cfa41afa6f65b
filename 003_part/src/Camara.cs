/*
 * Keeps the camera at the offset from personaje it had in Start. The offset is applied in
 * LateUpdate, so the target has already moved that frame.
 */
using UnityEngine;

public class Camara : MonoBehaviour
{
    public GameObject personaje;
    private Vector3 posicionRelativa;

    void Start()
    {
        posicionRelativa = transform.position - personaje.transform.position;
    }
    private void LateUpdate()
    {
        transform.position = personaje.transform.position + posicionRelativa;
    }
}
