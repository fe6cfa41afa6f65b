/*
 * Static physics helpers: a ground test that box-casts downward against one named layer and, on a
 * miss, checks for overlaps on another, plus a short raycast against named layers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class entidadesFunciones

{

	//Metodo que devuelve si estamos tocando el suelo o no (Solo la sintaxis).
	public static bool CheckGround(Collider2D collider, float distancia = 0.1f){

		Color col;
		RaycastHit2D hit;

		// Casts the whole bounds one unit down whatever distancia is; distancia only sets the
		// debug ray length.
		hit = Physics2D.BoxCast(collider.bounds.center, collider.bounds.size, 0, Vector2.down, 1, 1 << LayerMask.NameToLayer("SuaparteBaja"));
		col = (hit.collider != null) ? new Color(0.8f, 0, 0) : new Color(0, 0.8f, 0);

		//Si no colisionan entidades del After Image, devolveremos que estamos en el aire.
		if (hit.collider == null)
		{
			Collider2D[] ObjetosHit;

			Vector2 SizeCapsule = collider.bounds.size;

			Vector2 Posicion = collider.bounds.center;
			Posicion.y -= SizeCapsule.y / 6;

			// For bounds 2 tall, the box is centred about 0.33 below centre and spans 1 unit high,
			// covering the lower body at roughly half the width.
			ObjetosHit = Physics2D.OverlapBoxAll(Posicion, new Vector2(SizeCapsule.x / 1.9f, SizeCapsule.y / 2), 0);

			for (int i = 0; i < ObjetosHit.Length; i++)
			{
				// Any overlap on that layer counts as grounded, skipping the debug ray.
				if (ObjetosHit[i].gameObject.layer == LayerMask.NameToLayer("AfterGhost"))
				{
					return true;
				}
			}
		}

		Debug.DrawRay(collider.transform.position, Vector3.down * distancia, col);
		return hit.collider != null;
	}

    public static RaycastHit2D CheckRaycast(Vector3 ori, Vector3 target, params string[] layers){

        RaycastHit2D ray;
        int mask;

        mask = LayerMask.GetMask(layers);
        // Uses target itself as the direction, not target minus ori, with a fixed one-unit length.
        ray = Physics2D.Raycast(ori, target, 1, mask);

        return ray;
    }

}
