/*
 * Tests whether a target lies within _distancia horizontally and within one unit vertically of an
 * origin.
 */
using UnityEngine;

public class RaycastAtaque : MonoBehaviour
{
    public Collider2D _col;
    public Collider2D _target;
    public EnemigoDefault _ene;

    public bool _enable = true;
    public float _distancia = 1;

    public void ModalidadEstandar(Vector3 target, Vector3 ori)
    {
        // With _distancia 1, a target 0.5 right and 0.2 below passes; one unit or more on either
        // axis fails because both bounds are strict.
        if(target.x - ori.x < _distancia && target.x - ori.x > -_distancia && ori.y - target.y < 1 && ori.y - target.y > -1)
        {
            //sonIguales
        }
    }
    
}
