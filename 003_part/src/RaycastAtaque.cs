/*
 * Each physics step casts a ray from _col toward _target that stops at the Suelo or Player layers.
 * The enemy chases when the player was last seen and _enable is set; otherwise it keeps moving in
 * its current direction.
 */
using UnityEngine;

public class RaycastAtaque : MonoBehaviour
{
    public Collider2D _col;
    public Collider2D _target;
    public EnemigoDefault _ene;
    public bool _enable;
    bool _visible = false;
    public float _distancia;

    void FixedUpdate()
    {
        Vector3 ori = _col.bounds.center;
        Vector3 target = _target.bounds.center;

        RaycastHit2D hit = entidadesFunciones.CheckRaycast(ori, target, new string[] { "Suelo", "Player"});
        // When the ray hits nothing, _visible keeps its previous value.
        if (hit.collider)
        {
            string layerName = LayerMask.LayerToName(hit.collider.gameObject.layer);

            if (layerName == "Suelo") {
                _visible = false;
            }
            else if (layerName == "Player")
            {
                _visible = true;
            }
        }

        if (_visible && _enable) {
            ModalidadEstandar(target, ori);

        } else {
            _ene.mover(_ene.getDir());
        }

    }

    public void ModalidadEstandar(Vector3 target, Vector3 ori) {

        
        float diffX = target.x - ori.x;
        int dir = (int)Mathf.Sign(diffX);
        float dist = Mathf.Abs(diffX);
        _ene.setDir(dir);
        // The enemy always turns toward the target but moves only while the horizontal gap is at
        // least _distancia. For example, with _distancia 2 and a gap of 1.5, it faces the target
        // without moving.
        if (!(_distancia > dist))
        {
            _ene.mover(_ene.getDir());
        }
    }
}
