/*
 * Holds only a reference to a character object, with no behaviour.
 */
using UnityEngine;

public class Camara : MonoBehaviour
{    
    public GameObject personaje;
}
