using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps track of how long the level has taken so far
/// </summary>
public class Timer : MonoBehaviour
{
	//how long the level has been going on for (in seconds)
	[HideInInspector]
	public int timeSinceStart;

	//returns string of the time since start converted into string
	public string GetTimerString()
	{
		// For example, 125 seconds gives 2:05; minutes are not padded and keep counting past 59.
		return timeSinceStart / 60 + ":" + (timeSinceStart % 60 < 10 ? "0" : "") + timeSinceStart % 60;
	}
}
