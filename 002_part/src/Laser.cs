using UnityEngine;

public class Laser : MonoBehaviour
{
	/// <summary>
	/// Controls how the laser turns on and off
	/// </summary>
	public bool startOn;
	/// <summary>
	/// Durations are in seconds; maxDistance limits how far the beam reaches.
	/// </summary>
	public float onDuration, offDuration, maxDistance;
}
