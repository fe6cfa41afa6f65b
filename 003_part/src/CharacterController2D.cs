/*
 * Base physics body for players and enemies. It wraps a Rigidbody2D with velocity and force
 * setters, swaps friction materials for moving and braking, and uses box casts against the Footing
 * layer to test for ground and walls. Death comes from triggers, collisions and laser messages,
 * which all compare the other object's tag with killedBy. A crush test also compares new contact
 * normals with those stored by OnCollisionStay2D. Die and Spawn run shader fades through
 * FadeShaderFloat with physics switched off. Start must run before any mover call, as it fetches
 * the rigidbody and the materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    /// <summary>
    /// Indexed by ObjectTags, so this array and the enum below must keep the same order for
    /// DieCheck and the enemy sight mask to match.
    /// </summary>
    public static string[] objectTags = { "Player", "Spike", "Enemy", "Laser", "PlayerProjectile", "EnemyProjectile" };

    public enum ObjectTags
    {
        Player,
        Spike,
        Enemy,
        Laser,
        PlayerProjectile,
        EnemyProjectile
    }

    protected PhysicsMaterial2D lowFriction;
    protected PhysicsMaterial2D highFriction;

    /// <summary>
    /// Tags that kill this character through a trigger, a collision or a laser hit.
    /// </summary>
    public List<ObjectTags> killedBy;

    public float maxMoveSpeed = 10f;
    public float characterHeight = 1f;
    public Transform respawnPoint;

    protected Rigidbody2D rb2d;
    [HideInInspector]
    public bool alive;

    /// <summary>
    /// Read from the sprite's flipX, so FlipCharacter or any direct flipX change turns the
    /// character.
    /// </summary>
    public Vector2 facingDirection
    {
        get
        {
            if (!GetComponent<SpriteRenderer>().flipX)
                return Vector2.right;
            else
                return Vector2.left;
        }
    }

    public bool hasFooting
    {
        get
        {
            return FootingCheck();
        }
    }
    public bool isFacingWall
    {
        get
        {
            return FrontCheck(transform.position);
        }
    }

    protected List<Vector2> normals = new List<Vector2>();

    protected virtual void Start()
    {
        lowFriction = Resources.Load<PhysicsMaterial2D>("Physics materials/Low Friction Player Material");
        highFriction = Resources.Load<PhysicsMaterial2D>("Physics materials/High Friction Player Material");
        rb2d = GetComponent<Rigidbody2D>();
        alive = true;
    }

    public void AddVelocity(Vector2 direction, float magnitude)
    {
        // Adds to the current velocity rather than replacing it; direction is normalised, so only
        // magnitude sets the size.
        rb2d.velocity = rb2d.velocity + (direction.normalized * magnitude);
    }

    public void SetGravityScale(float gravityScale)
    {
        rb2d.gravityScale = gravityScale;
    }

    public void SetXVelocity(float velocity)
    {
        rb2d.velocity = new Vector2(velocity, rb2d.velocity.y);
    }

    public void SetYVelocity(float velocity)
    {
        rb2d.velocity = new Vector2(rb2d.velocity.x, velocity);
    }

    public float GetXVelocity()
    {
        return rb2d.velocity.x;
    }

    public float GetYVelocity()
    {
        return rb2d.velocity.y;
    }

    public void SetVelocity(Vector2 direction, float magnitude)
    {
        rb2d.velocity = direction.normalized * magnitude;
    }

    public void Move(Vector2 direction, float magnitude)
    {
        rb2d.sharedMaterial = lowFriction;

        // The cap is checked before the push, so one push can carry speed a little past
        // maxMoveSpeed; the force is scaled by frame time.
        if (Mathf.Abs(rb2d.velocity.x) < maxMoveSpeed)
        {
            rb2d.AddForce(magnitude * Time.deltaTime * direction.normalized);
        }
    }

    public void StandStill()
    {
        // Braking comes only from the high-friction material; velocity is not changed here.
        rb2d.sharedMaterial = highFriction;
    }

    public IEnumerator Die()
    {
        // alive goes false before the first yield, so later kill checks in the same frame skip
        // this character.
        alive = false;
        ParticleSystem ps = GetComponentInChildren<ParticleSystem>();

        if (ps != null)
        {
            ps.Play();
        }

        // Physics stays off during and after the dissolve; Spawn turns it back on through its own
        // fade.
        yield return StartCoroutine(FadeShaderFloat("_Dissolve", 1, 0f, 1f, false, false));

        if (respawnPoint != null)
        {
            Spawn(respawnPoint);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Spawn(Transform spawnTransform)
    {
        transform.position = spawnTransform.position;
        // _Dissolve is reset to 1, and _Distort fades with physics off until the fade ends. alive
        // turns true at once, before the fade finishes.
        GetComponent<SpriteRenderer>().material.SetFloat("_Dissolve", 1);
        StartCoroutine(FadeShaderFloat("_Distort", 1, 0f, 1f, false, true));
        alive = true;
    }

    public IEnumerator FadeShaderFloat(string floatName, float from, float to, float speed, bool simulatePhysicsDuring = true, bool simulatePhysicsAfter = true)
    {
        rb2d.simulated = simulatePhysicsDuring;
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        sr.material.SetFloat(floatName, from);

        float fade = 0f;
        sr.material.SetFloat(floatName, fade);

        // fade grows by deltaTime times speed each frame, so speed 1 takes about one second and
        // speed 2 about half that; the value is a linear blend of from and to.
        while (fade < 1.0f)
        {
            fade += Time.deltaTime * speed;
            sr.material.SetFloat(floatName, (1 - fade) * from + fade * to);
            yield return null;
        }

        // Sets the exact end value, since the last step can carry fade past 1.
        sr.material.SetFloat(floatName, to);
        rb2d.simulated = simulatePhysicsAfter;
    }

    private bool FootingCheck()
    {
        // A cast distance of zero makes this an overlap test of a half-unit box.
        return Physics2D.BoxCast(transform.position - Vector3.down * 0.1f, new Vector2(0.5f, 0.5f), 0f, Vector2.down, (float)0, LayerMask.GetMask("Footing")).collider != null;
    }
    public bool FrontCheck(Vector2 position)
    {
        // A thin box half a unit ahead, raised by half the height, counts as a wall when it
        // overlaps Footing.
        return Physics2D.BoxCast(position + (facingDirection / 2f) + Vector2.up * characterHeight / 2, new Vector2(0.2f, characterHeight / 2), 0f, facingDirection, (float)0, LayerMask.GetMask("Footing")).collider != null;
    }

    protected void DieCheck(string otherTag)
    {
        // Stops at the first match, so each call starts Die at most once.
        foreach (ObjectTags objectLabel in killedBy)
        {
            if (otherTag == objectTags[(int)objectLabel])
            {
                StartCoroutine(Die());
                return;
            }
        }
    }

    public Vector2 GetVelocity()
    {
        return rb2d.velocity;
    }

    public void FlipCharacter()
    {
        GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Each stay callback replaces the stored normals with this collision's contacts, so with
        // several touching colliders the last one reported wins.
        List<Vector2> _normals = new List<Vector2>();
        foreach (ContactPoint2D contact in collision.contacts)
        {
            _normals.Add(contact.normal);
        }
        normals = _normals;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        normals.Clear();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (alive)
        {
            DieCheck(other.tag);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (alive)
        {
            // DeathCheck/////////////
            DieCheck(collision.collider.tag);
        }
        // Contact points hit kinematic rigidbodies, or static ones: a collider with no body stands still too
        if (collision.collider.GetComponent<Rigidbody2D>() == null || collision.collider.GetComponent<Rigidbody2D>().isKinematic || collision.collider.GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static)
        {
            // A new contact whose normal is more than 160 degrees from a stored one means pushes
            // from opposite sides, which counts as crushing. A floor normal of (0,1) against a
            // ceiling contact of (0,-1) is 180 degrees.
            foreach (ContactPoint2D contact in collision.contacts)
            {
                foreach (Vector2 normal in normals)
                {
                    // Die clears alive before it yields, so this test keeps the remaining pairs in
                    // the loop from starting Die again.
                    if (alive && Vector2.Angle(contact.normal, normal) > 160)
                    {
                        StartCoroutine(Die());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called by the laser's SendMessage, which passes the laser's tag.
    /// </summary>
    private void OnRaycastHit(string sourceTag)
    {
        if (alive)
        {
            DieCheck(sourceTag);
        }
    }
}
