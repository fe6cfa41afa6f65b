using UnityEngine;

/// <summary>
/// When the player hits this, the level is complete and the level complete screen pops up
/// </summary>
public class LevelExit : MonoBehaviour
{
	//pops up when the player collides with this container trigger
	public GameObject levelCompleteScreen;
}
