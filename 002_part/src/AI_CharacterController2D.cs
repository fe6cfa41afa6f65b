using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Child of CharacterController2D that has functions to help AI characters
/// </summary>
public class AI_CharacterController2D : CharacterController2D
{
	/// <summary>
	/// One flag per switch index; TimeSwitch indexes this directly, so the array must be allocated
	/// large enough before any switch is used.
	/// </summary>
	[HideInInspector]
	public bool[] timedSwitches;

	protected override void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Returns the distance (magnitude) to the player's current position
	/// </summary>
	/// <returns></returns>
	public float DistToPlayer() { return (Player.playerCenterMass - ((Vector2)transform.position + GetComponent<CapsuleCollider2D>().offset)).magnitude; }
	/// <summary>
	/// Returns the normalized direction vector to the player
	/// </summary>
	/// <returns></returns>
	public Vector2 DirToPlayer() { return (Player.playerCenterMass - ((Vector2)transform.position + GetComponent<CapsuleCollider2D>().offset)).normalized; }
	/// <summary>
	/// Does a raycast from this object's position to the player's center mass.
	/// </summary>
	/// <param name="fov"></param>
	/// <returns></returns>
	public bool PlayerLineOfSightCheck(float fov)
	{
		// Casts from the capsule's centre, matching the point DistToPlayer measures from; fov is
		// used as the ray length in world units, not as an angle.
		RaycastHit2D[] raycastHits = Physics2D.RaycastAll((Vector2)transform.position + GetComponent<CapsuleCollider2D>().offset, DirToPlayer(), fov);
		foreach (RaycastHit2D hit in raycastHits)
		{
			// RaycastAll returns its hits nearest first, so the first hit other than this character
			// decides: a wall earlier along the ray blocks sight of the player behind it.
			if (hit.transform != transform)
			{
				return hit.transform.gameObject.tag.Equals(objectTags[(int)ObjectTags.Player]);
			}
		}
		return false;
	}

	/// <summary>
	/// Activates a switch for a set duration
	/// </summary>
	/// <param name="switchIndex">index of the switch</param>
	public void TimeSwitch(int switchIndex)
	{
		StartCoroutine(TimeSwitchCoroutine(switchIndex));
	}
	protected IEnumerator TimeSwitchCoroutine(int switchIndex)
	{
		// Overlapping calls on the same index are not tracked separately, so an earlier coroutine
		// can clear the flag before a later one's 1.5 seconds are up.
		timedSwitches[switchIndex] = true;
		yield return new WaitForSeconds(1.5f);
		timedSwitches[switchIndex] = false;
	}

	public bool HasGroundInFront()
	{
		// Casts one unit down from a point one unit ahead of the bottom edge of the box collider, so
		// a drop deeper than a unit ahead counts as no ground.
		return Physics2D.Raycast((Vector2)transform.position + new Vector2(FrontDirection(), transform.GetComponent<BoxCollider2D>().size.y / -2f), Vector2.down, 1).collider != null;
	}

	/// <summary>
	/// Moves the character in the air to a specified height
	/// </summary>
	/// <param name="normalGravityScale"></param>
	/// <param name="jumpHeight">the height of the character from the ground</param>
	/// <param name="timeToJumpApex">the duration of the jump</param>
	public void JumpSpecificHeight(float normalGravityScale, float jumpHeight, float timeToJumpApex)
	{
		StartCoroutine(JumpSpecificHeightCoroutine(normalGravityScale, jumpHeight, timeToJumpApex));
	}

	protected IEnumerator JumpSpecificHeightCoroutine(float normalGravityScale, float jumpHeight, float timeToJumpApex)
	{
		// Gravity scale grows with the gap between jumpHeight and the character's foot y, over
		// twice the apex time; for example, normal 1, height 5, foot at 1, apex 0.5 gives 1 + 4 /
		// 1 = 5.
		rb2d.gravityScale = normalGravityScale + (jumpHeight - ((Vector2)transform.position + new Vector2(0, transform.GetComponent<BoxCollider2D>().size.y / -2)).y) / (timeToJumpApex * 2);
		rb2d.velocity = new Vector2(rb2d.velocity.x, 0);

		//hit an obstacle from below
		if (rb2d.gravityScale <= 0)
		{
			// A target at or below the feet gives zero or negative gravity, so it is floored at
			// 0.1 to let the character still fall.
			rb2d.gravityScale = .1f; // have to revert the gravityScale here since the character's velocity wont go down
		}

		// Measured from where the feet were when the jump started, so the loop ends once the
		// character has moved more than jumpHeight away from that point.
		Vector2 startFootPosition = (Vector2)transform.position + new Vector2(0, transform.GetComponent<BoxCollider2D>().size.y / -2);
		while (Vector2.Distance(transform.position, startFootPosition) <= jumpHeight)
		{
			if (rb2d.gravityScale <= 0)
			{
				break;
			}
			yield return null;
		}

		// Always restores the caller's gravity scale, whether the loop ends normally or breaks.
		rb2d.gravityScale = normalGravityScale;
	}

	/// <summary>
	/// Returns -1 if no obstacle is in front of the character at the specified height. Returns 1 if there is.
	/// </summary>
	/// <param name="maxHeight"></param>
	/// <returns></returns>
	public int FrontObstacleHeight(int maxHeight = 99)
	{
		// Checks one-unit steps above the feet, from 1 up to maxHeight - 1; a maxHeight of 1 or
		// less checks nothing and returns -1.
		for (int i = 1; i < maxHeight; i++)
		{
			if (Physics2D.Raycast((Vector2)transform.position + new Vector2(0, transform.GetComponent<BoxCollider2D>().size.y / -2f + i), (Vector2.right * FrontDirection()), 1).collider != null)
			{
				return 1;
			}
		}
		return -1;
	}
}
