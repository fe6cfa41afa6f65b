/*
 * Draws a beam along the object's right axis with a LineRenderer and toggles it on a fixed
 * schedule. While on, the beam stops at the first collider and sends it OnRaycastHit with this
 * object's tag, which characters check against killedBy. While off, both ends of the line sit at
 * the origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Laser : MonoBehaviour
{
    public float maxDistance;
    public bool startOn = true;
    public float onDuration = 3;
    public float offDuration = 3;

    private LineRenderer lr;
    private bool state; // On/off

    private void Start()
    {
        lr = GetComponent<LineRenderer>();
        lr.positionCount = 2;
        lr.SetPosition(0, transform.position);
        lr.SetPosition(1, transform.position);

        state = startOn;

        // If either duration is zero or less, no cycle runs and the laser keeps its start state.
        if (onDuration > 0 && offDuration > 0)
        {
            if (startOn)
            {
                StartCoroutine(SwitchStateCoroutine(onDuration, offDuration));
            }
            else
            {
                StartCoroutine(SwitchStateCoroutine(offDuration, onDuration));
            }
        }
    }

    private void Update()
    {
        lr.SetPosition(0, transform.position);

        // If laser is turned on
        if (state)
        {
            // If the laser has hit something
            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, maxDistance);
            if (hit.collider != null)
            {
                lr.SetPosition(1, hit.point);
                // Sent on every frame the beam touches the collider; DontRequireReceiver lets the
                // beam hit walls without an error.
                hit.collider.SendMessage("OnRaycastHit", transform.tag, SendMessageOptions.DontRequireReceiver);
            }
            // Default: maxDistance length
            else
            {
                lr.SetPosition(1, transform.position + transform.right * maxDistance);
            }
        }
        // If laser is turned off
        else
        {
            lr.SetPosition(1, transform.position);
        }
    }

    /// <summary>
    /// Toggles after wait1 and again after wait2, forever. Starting on with on 3 and off 2 gives 3
    /// s on, then 2 s off.
    /// </summary>
    private IEnumerator SwitchStateCoroutine(float wait1, float wait2)
    {
        while (true)
        {
            yield return new WaitForSeconds(wait1);
            state = !state;

            yield return new WaitForSeconds(wait2);
            state = !state;
        }
    }
}
