/*
 * Holds a single isGrounded flag for other components to set and read.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool isGrounded;
    
}
