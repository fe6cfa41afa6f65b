using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls objects that move along a path. Can be turned on and off.
/// </summary>
public class MovingObject : MonoBehaviour
{
	public bool isOn;
	public float movementSpeed;
	/// <summary>
	/// Points are in world space and the object visits them in list order.
	/// </summary>
	public List<Vector2> movementPath;
	public bool loops;
	public float waitAtGoalDuration; //wait this long before moving to next spot on path
}
