/*
 * Walks the enemy in its facing direction only while it stands on Footing, and turns it around
 * whenever FrontCheck finds a wall ahead.
 */
using UnityEngine;

public class GoombaAI : MonoBehaviour
{
    public float movementSpeed;

    private AI_CharacterController2D characterController2D;

    private void Start()
    {
        characterController2D = GetComponent<AI_CharacterController2D>();

    }

    private void Update()
    {
        if (characterController2D.hasFooting)
        {
            characterController2D.Move(characterController2D.facingDirection, movementSpeed);
        }
        if (characterController2D.isFacingWall)
        {
            characterController2D.FlipCharacter();
        }
    }
}
