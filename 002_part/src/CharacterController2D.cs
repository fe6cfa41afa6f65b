using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Script that takes care of base character physics and movement
/// </summary>
public partial class CharacterController2D : MonoBehaviour
{
	public float maxMoveSpeed;
	public float characterHeight;
	protected PhysicsMaterial2D lowFriction, highFriction;

	//these things, along with their index in the array are the ways that objects can kill this character
	public static string[] objectTags = { "Player", "Spike", "Enemy", "Laser", "PlayerProjectile", "EnemyProjectile"};
	public List<ObjectTags> killedBy;
	//where the character starts
	public Transform respawnPoint;

	protected Rigidbody2D rb2d;
	/// <summary>
	/// A non-empty list makes FlipCharacter rotate the character instead of mirroring its scale.
	/// </summary>
	protected List<Vector2> normals; //stack of all of the normals for terrain (so if the character is on the edge of two different objects, it'll let them do a wallslide instead of a normal slide)
	public Vector2 facingDirection { get { return Vector2.right * FrontDirection(); } }
	/// <summary>
	/// Half a unit downward from the bottom centre of the box collider; any collider counts,
	/// including triggers unless physics settings exclude them.
	/// </summary>
	public bool hasFooting { get { RaycastHit2D raycastHit = Physics2D.Raycast((Vector2)transform.position + new Vector2(0, transform.GetComponent<BoxCollider2D>().size.y / -2f), Vector2.down, .5f); return raycastHit.collider != null; } } //when the character has land touching their feet
	/// <summary>
	/// Casts five units forward from the front bottom corner, so it reports a wall ahead at foot
	/// level rather than the ground below.
	/// </summary>
	public bool isFacingWall { get { return Physics2D.Raycast((Vector2)transform.position + new Vector2(FrontDirection() * transform.GetComponent<BoxCollider2D>().size.x / 2f, transform.GetComponent<BoxCollider2D>().size.y / -2), (Vector2.right * FrontDirection()), 5).collider != null; } }
	public enum ObjectTags { Player, Spike, Enemy, Laser, PlayerProjectile, EnemyProjectile };
	[HideInInspector]
	public bool alive;

	protected virtual void Start()
	{
		rb2d = GetComponent<Rigidbody2D>();
		normals = new List<Vector2>();
		alive = true;

		// Both materials must exist under a Resources folder at these paths, or Move assigns null.
		lowFriction = (PhysicsMaterial2D)Resources.Load("Materials/LowFriction2D");
		highFriction = (PhysicsMaterial2D)Resources.Load("Materials/HighFriction2D");
	}

	/// <summary>
	/// Adds velocity in a direction
	/// </summary>
	/// <param name="direction">The direction the character will go</param>
	/// <param name="magnitude">
	/// How fast the character will go
	/// </param>
	public void AddVelocity(Vector2 direction, float magnitude)
	{
		rb2d.velocity += direction.normalized * magnitude;
	}

	/// <summary>
	/// Changes the amount of gravity the character is affected by
	/// </summary>
	/// <param name="gravityScale">gravity = -9.8 * gravityScale * characterMass</param>
	public void SetGravityScale(float gravityScale)
	{
		// Negative values are clamped to 0, so this method cannot make the character float upward.
		rb2d.gravityScale = Mathf.Max(gravityScale, 0);
	}

	/// <summary>
	/// Changes the character's horizontal velocity
	/// </summary>
	/// <param name="velocity">New horizontal velocity</param>
	public void SetXVelocity(float velocity)
	{
		rb2d.velocity = new Vector2(velocity, rb2d.velocity.y);
	}

	/// <summary>
	/// Changes the character's vertical velocity
	/// </summary>
	/// <param name="velocity">New vertical velocity</param>
	public void SetYVelocity(float velocity)
	{
		rb2d.velocity = new Vector2(rb2d.velocity.x, velocity);
	}

	/// <summary>
	/// Gets the character's horizontal velocity
	/// </summary>
	public float GetXVelocity()
	{
		return rb2d.velocity.x;
	}

	/// <summary>
	/// Gets the character's vertical velocity
	/// </summary>
	public float GetYVelocity()
	{
		return rb2d.velocity.y;
	}

	/// <summary>
	/// Sets velocity in a direction
	/// </summary>
	/// <param name="direction">The direction the character will go</param>
	/// <param name="magnitude">
	/// How fast the character will go
	/// </param>
	public void SetVelocity(Vector2 direction, float magnitude)
	{
		rb2d.velocity = direction.normalized * magnitude;
	}

	/// <summary>
	/// Adds velocity in a direction (throttled by maxMoveSpeed). Applies friction if character is on ground and no key is being pressed.
	/// </summary>
	/// <param name="direction">The direction the character will go</param>
	/// <param name="magnitude">
	/// How fast the character will go
	/// However, maxMoveSpeed is respected and will override the value of this magnitude
	/// </param>
	public void Move(Vector2 direction, float magnitude)
	{
		Vector2 newVelocity = rb2d.velocity + direction.normalized * magnitude;

		//needed to accomplish having different friction when the character is in the air or not
		//In the air => moving => friction
		//In the air => not moving => no friction
		//On ground => moving => no friction
		//On ground => not moving => friction

		if (hasFooting && rb2d.velocity.x != 0)
		{
			rb2d.sharedMaterial = lowFriction;
		}
		else
		{
			rb2d.sharedMaterial 
				= highFriction;
		}

		// The cap applies to the full speed vector including vertical speed, so a fast fall can
		// also cut horizontal movement.
		if (newVelocity.magnitude > maxMoveSpeed)
		{
			rb2d.velocity = newVelocity.normalized * maxMoveSpeed;
		}
		else
		{
			rb2d.velocity = newVelocity;
		}
	}

	/// <summary>
	/// Stop all forces on the character
	/// </summary>
	public void StandStill()
	{
		rb2d.velocity = Vector2.zero;
	}

	/// <summary>
	/// Rotates or sets X scale to "flip" the character
	/// </summary>
	public void FlipCharacter()
	{
		if (normals.Count > 0)
		{
			// Rotating keeps the character lined up with a slope or wall normal, where flipping
			// the scale would mirror it across that surface.
			transform.Rotate(0, 0, 180); //do a 180 degree flip
		}
		else
		{
			if (transform.localScale.x < 0)
			{
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			} else
			{
				transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
			}
		}
	}

	/// <summary>
	/// Starts the death animation and respawn coroutine
	/// </summary>
	public IEnumerator Die()
	{
		alive = false;
		// A negative speed makes the fill count down from 1 to 0; the respawn only runs after the
		// fade finishes.
		yield return StartCoroutine(FadeShaderFloat("_Fill", 1, 0, -700));
		Spawn(respawnPoint);
	}

	/// <summary>
	/// Sets the character at its respawn point
	/// </summary>
	public void Spawn(Transform spawnTransform) 
	{
		transform.position = spawnTransform.position;
		transform.rotation = spawnTransform.rotation;
		// Resets the fill so the character cannot show a stale value for one frame before the
		// fade-in starts.
		GetComponent<MeshRenderer>().material.SetFloat("_Fill", 1);
		StartCoroutine(FadeShaderFloat("_Fill", 0, 1, 700));
		alive = true;
	}

	/// <summary>
	/// Fades a float in the shader from one value to another
	/// Can simulate physics during to maintain correct movement (suggested for death and spawn animations or anything that happens over a frame)
	/// </summary>
	public IEnumerator FadeShaderFloat(string floatName, float from, float to, float speed, bool simulatePhysicsDuring = true, bool simulatePhysicsAfter = true)
	{
		// The sign of speed picks the direction: positive needs from < to and negative needs from
		// > to; a speed of zero loops forever when from > to.
		if (speed > 0)
		{
			while (from < to)
			{
				// Physics2D.Simulate only steps the world when the simulation mode is set to
				// script; passing 0 leaves the world where it is.
				Physics2D.Simulate(simulatePhysicsDuring ? Time.deltaTime : 0); //helps with accurate movement during animation
				GetComponent<MeshRenderer>().material.SetFloat(floatName, from);
				from += Time.deltaTime * speed;
				yield return null;
			}
		} else
		{
			while (from > to)
			{
				Physics2D.Simulate(simulatePhysicsDuring ? Time.deltaTime : 0); //helps with accurate movement during animation
				GetComponent<MeshRenderer>().material.SetFloat(floatName, from);
				from += Time.deltaTime * speed;
				yield return null;
			}
		}
		Physics2D.Simulate(simulatePhysicsAfter ? Time.deltaTime : 0); //helps with accurate movement after animation
		GetComponent<MeshRenderer>().material.SetFloat(floatName, to);
	}

	/// <summary>
	/// Checks a point in front of the character (for things like switches to am i being pushed / can i activate this switch)
	/// </summary>
	/// <param name="position">Where the check starts from</param>
	public bool FrontCheck(Vector2 position) {
		RaycastHit2D[] raycastHits = Physics2D.RaycastAll(position, (Vector2.right * FrontDirection()), 3);
		foreach (RaycastHit2D hit in raycastHits)
		{
			if (hit.transform.gameObject.tag.Equals(objectTags[(int)ObjectTags.Player]))
			{
				// Only the first player hit decides the result, even though the ray reaches three
				// units.
				return hit.distance <= 1;
			}
		}
		return false;
	}

	protected void DieCheck(string otherTag)
	{
		//if the other object is a killer and this character is alive, get killed
		foreach (ObjectTags objectTag in killedBy)
		{
			// Only a living character can start Die, so several hits during the fade do not stack
			// respawns.
			if (objectTags[(int)objectTag].Equals(otherTag) && alive)
			{
				StartCoroutine(Die());
				break;
			}
		}
	}

	/// <summary>
	/// Returns the character's 2d Velocity
	/// </summary>
	/// <returns></returns>
	public Vector2 GetVelocity()
	{
		return rb2d.velocity;
	}
}
