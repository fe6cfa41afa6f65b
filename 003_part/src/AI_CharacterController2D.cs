/*
 * Gives enemy scripts sensing and movement helpers on top of the shared character controller:
 * distance and direction to the player, a sight test, probes for ground and obstacles ahead, short
 * timed lockout flags, and a jump tuned to a set height. Positions are measured from the feet plus
 * half of characterHeight. The player side comes from Player.playerCenterMass, so the player's
 * Start must have run before these are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_CharacterController2D : CharacterController2D
{
    /// <summary>
    /// Five flags, all set true in Start; TimeSwitch drops one to false for a quarter second, and
    /// valid indexes run 0 to 4.
    /// </summary>
    [HideInInspector]
    public bool[] timedSwitches = new bool[5];

    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < 5; i++)
        {
            timedSwitches[i] = true;
        }
    }

    public float DistToPlayer()
    {
        return Vector2.Distance(transform.position + (Vector3)(Vector2.up * characterHeight/2f), Player.playerCenterMass);
    }
    public Vector2 DirToPlayer()
    {
        return Player.playerCenterMass - ((Vector2)transform.position + (Vector2.up * characterHeight / 2f));
    }
    public bool PlayerLineOfSightCheck(float fov)
    {
        Vector2 toPlayerDirection = DirToPlayer();
        float toPlayerDistance = DistToPlayer();

        // fov is compared with the angle from facingDirection, so it is a half-angle in degrees:
        // fov 45 accepts the player up to 45 degrees to either side.
        if (Vector2.Angle(toPlayerDirection, facingDirection) < fov)
        {
            // The ray runs 1.5 times the distance so it reaches into the player's collider. It
            // skips only the layer named by the Enemy tag, so any other collider hit first blocks
            // sight.
            RaycastHit2D hit = Physics2D.Raycast(transform.position + (Vector3)(Vector2.up * characterHeight / 2f), toPlayerDirection, toPlayerDistance * 1.5f, ~LayerMask.GetMask(CharacterController2D.objectTags[(int)ObjectTags.Enemy]));
            if (hit.collider != null && hit.collider.GetComponent<Player>() != null)
            {
                return true;
            }
        }
        return false;
    }

    public void TimeSwitch(int switchIndex)
    {
        StartCoroutine(TimeSwitchCoroutine(switchIndex));
    }
    protected IEnumerator TimeSwitchCoroutine(int switchIndex)
    {
        // A second call inside the window does not extend it, because the earlier coroutine still
        // restores true after its own 0.25 seconds.
        timedSwitches[switchIndex] = false;
        yield return new WaitForSeconds(0.25f);
        timedSwitches[switchIndex] = true;
    }

    public bool HasGroundInFront()
    {
        // Starts one unit ahead (facingDirection has length one) and half a unit up, so it finds
        // Footing no more than 0.1 below foot level there.
        return Physics2D.Raycast((Vector2)this.transform.position + facingDirection + (Vector2.up * 0.5f), Vector2.down, 0.6f, LayerMask.GetMask("Footing")).collider != null;
    }

    public void JumpSpecificHeight(float normalGravityScale, float jumpHeight, float timeToJumpApex)
    {
        StartCoroutine(JumpSpecificHeightCoroutine(normalGravityScale, jumpHeight, timeToJumpApex));
    }
    protected IEnumerator JumpSpecificHeightCoroutine(float normalGravityScale, float jumpHeight, float timeToJumpApex)
    {
        // With a gravity of 2h/t^2 and a launch speed of 2h/t, the body peaks at height h after t
        // seconds. Dividing by 9.81 turns that gravity into a scale for a world gravity of 9.81.
        // Example: h 2, t 0.5 gives a scale of about 1.63 and a speed of 8.
        rb2d.gravityScale = 2 * jumpHeight / Mathf.Pow(timeToJumpApex, 2) / 9.81f;
        SetVelocity(Vector2.up, 2 * jumpHeight / timeToJumpApex);

        yield return new WaitForSeconds(timeToJumpApex);
        // At the apex, normal gravity comes back and the velocity is replaced by a forward push of
        // 3.
        rb2d.gravityScale = normalGravityScale;
        SetVelocity(facingDirection, 3);
    }

    public int FrontObstacleHeight(int maxHeight = 99)
    {
        // Steps up one unit at a time and returns the first step i where both the ray and
        // FrontCheck ahead are clear. It returns 999 when Footing lies just above that step, or
        // maxHeight if no step clears. Example: a one-unit ledge blocks i 0 and clears at i 1,
        // giving 1.
        for (int i = 0; i < maxHeight; i++)
        {
            RaycastHit2D upwardFooting = Physics2D.Raycast(transform.position + new Vector3(0, 0.5f) + Vector3.up * i, Vector2.up, 0.75f, LayerMask.GetMask("Footing"));

            if (upwardFooting.collider != null)
            {
                return 999;
            }

            RaycastHit2D hit = Physics2D.Raycast(transform.position + new Vector3(0, 0.25f) + Vector3.up * i, facingDirection, 0.6f, LayerMask.GetMask("Footing"));

            if (hit.collider == null && (!(FrontCheck((Vector2)transform.position + new Vector2(0, 0.25f) + Vector2.up * i))))
            {
                return i;
            }
        }
        return maxHeight;
    }
}
