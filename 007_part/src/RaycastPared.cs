using UnityEngine;

public class RaycastPared : MonoBehaviour
{
    //Transform de los puntos de inicio de los raycast
    public Transform _puntoPared;
    public Transform _puntoSuelo;

    public Collider2D _col;
    public EnemigoDefault _ene;
}
