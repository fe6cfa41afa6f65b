/*
 * Turns the enemy each physics step in two cases: when a Suelo ray toward _puntoPared hits a wall,
 * or when the ray toward _puntoSuelo finds no ground ahead.
 */
using UnityEngine;

public class RaycastPared : MonoBehaviour
{
    public Transform _puntoPared;
    public Transform _puntoSuelo;
    public Collider2D _col;

    public EnemigoDefault _ene;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {

        
        Vector3 ori = _col.bounds.center;
        Vector3 target = _puntoPared.position;
        RaycastHit2D hit = entidadesFunciones.CheckRaycast(ori, target, "Suelo");
        if (hit.collider){
            _ene.Girar();
        }

        target = _puntoSuelo.position;
        hit = entidadesFunciones.CheckRaycast(ori, target, "Suelo");
        // If both tests fire in one step, Girar runs twice; for Zombie that leaves the direction
        // unchanged.
        if (!hit.collider)
        {
            _ene.Girar();
        }


    }
}
