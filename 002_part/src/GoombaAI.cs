using UnityEngine;

/// <summary>
/// Very simple walking AI that turns around when there is an obstacle in the way.
/// </summary>
public class GoombaAI : MonoBehaviour
{
	/// <summary>
	/// Walking speed along the facing direction.
	/// </summary>
	public float movementSpeed;
}
