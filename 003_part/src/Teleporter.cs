/*
 * Moves any character that enters to the paired teleporter. The destination's flag is cleared so
 * the arrival there does not send the character back, and that arrival sets the flag true again.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Teleporter destination;

    [HideInInspector]
    public bool canTeleport = true;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<CharacterController2D>() != null)
        {
            if (canTeleport)
            {
                destination.canTeleport = false;
                other.transform.position = destination.transform.position;
            }
            else
            {
                canTeleport = true;
            }
        }
    }
}
