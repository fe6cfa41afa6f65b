using UnityEngine;

/// <summary>
/// Does player-specific controller functionality (with sprites and user input)
/// </summary>
public class Player : MonoBehaviour
{
	public static bool inputEnabled;
	public static Transform playerTransform;
	public float movementSpeed, jumpSpeed;
	/// <summary>
	/// Throws if playerTransform has not been assigned, or if it has no CapsuleCollider2D.
	/// </summary>
	public static Vector2 playerCenterMass { get { return ((Vector2)playerTransform.transform.position + playerTransform.GetComponent<CapsuleCollider2D>().offset); } }
}
