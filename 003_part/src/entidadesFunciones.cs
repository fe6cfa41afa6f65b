/*
 * Raycast helpers for entities. CheckGround casts down from a collider's center to just past its
 * bottom on the Suelo layer. CheckRaycast casts from ori toward target, limited to the named
 * layers, and draws each ray for debugging.
 */
using UnityEngine;

public static class entidadesFunciones
{
    public static bool CheckGround(Collider2D collider, float distancia=0.1f){
        // extents.y is half the height, so the ray reaches distancia below the collider's bottom
        // edge.
        float anchoCollider = collider.bounds.extents.y;

        Debug.DrawRay(collider.bounds.center, Vector3.down * (anchoCollider + distancia), Color.red);

        return Physics2D.Raycast(collider.bounds.center, -Vector3.up, anchoCollider+distancia, LayerMask.GetMask("Suelo"));
    }

    public static RaycastHit2D CheckRaycast(Vector3 ori, Vector3 target, params string[] layers){
        Vector3 direction = (target - ori).normalized;
        float distance = Vector2.Distance(target, ori);

        Debug.DrawRay(ori, direction * distance, Color.red);
        return Physics2D.Raycast(ori, direction, distance, LayerMask.GetMask(layers));
    }
}
