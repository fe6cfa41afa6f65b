using UnityEngine;

public class Teleporter : MonoBehaviour
{
	/// <summary>
	/// Handles teleporting on and off and teleporter stuff
	/// </summary>
	public Teleporter destination;
	/// <summary>
	/// Not shown in the Inspector; this probably stops an instant bounce back from the destination.
	/// </summary>
	[HideInInspector]
	public bool canTeleport;
}
