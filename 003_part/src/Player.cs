/*
 * Reads keyboard input each frame and drives the player's CharacterController2D. It flips the
 * sprite to face the input, moves with full force on the ground and half force in the air, brakes
 * with friction when there is no horizontal input, and adds jump speed when grounded. Static
 * fields publish the player's transform and height so enemy code can find its centre, which
 * requires Start to have run first.
 */
using UnityEngine;

public partial class Player : MonoBehaviour
{
    /// <summary>
    /// A shared flag; the level-complete popup clears it to stop player control.
    /// </summary>
    public static bool inputEnabled;
    public static Transform playerTransform;
    private static float playerHeight;

    public static Vector2 playerCenterMass
    {
        get
        {
            // The feet position plus half of the controller's characterHeight.
            return playerTransform.position + (Vector3.up * playerHeight / 2f);
        }
    }

    private CharacterController2D characterController2D;
    private SpriteRenderer sr;
    private Animator animator;

    private float verticalInput;
    private float horizontalInput;
    private bool jumpInput;

    public float movementSpeed;
    public float jumpSpeed;

    private Vector2 mousePos;

    private void Start()
    {
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        characterController2D = GetComponent<CharacterController2D>();
        inputEnabled = true;
        playerTransform = transform;
        playerHeight = characterController2D.characterHeight;
    }

    private void Update()
    {
        // Changing runs every frame, before the gate below, even while input is off or the player
        // is dead.
        Changing();
        // Returns before reading movement input, so a dead or frozen player gets no movement or
        // animation updates.
        if (!inputEnabled || !characterController2D.alive)
        {
            return;
        }

        // The cursor position in world space, converted through the main camera.
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        horizontalInput = Input.GetAxis("Horizontal");
        verticalInput = Input.GetAxis("Vertical");
        jumpInput = Input.GetKeyDown(KeyCode.Space);

        animator.SetFloat("Horizontal velocity", characterController2D.GetVelocity().x);
        animator.SetFloat("Vertical velocity", characterController2D.GetVelocity().y);
        animator.SetBool("Has footing", characterController2D.hasFooting);

        if (horizontalInput < 0)
        {
            sr.flipX = true;
        }
        else if (horizontalInput > 0)
        {
            sr.flipX = false;
        }

        if (horizontalInput > 0 || horizontalInput < 0)
        {
            if (characterController2D.hasFooting)
            {
                characterController2D.Move(Vector2.right * horizontalInput, movementSpeed);
            }
            else
            {
                characterController2D.Move(Vector2.right * horizontalInput, movementSpeed / 2f);
            }
        }
        else
        {
            characterController2D.StandStill();
        }

        // The jump adds to the current vertical velocity, so jump height is not fixed.
        if (characterController2D.hasFooting && jumpInput)
        {
            characterController2D.AddVelocity(Vector2.up, jumpSpeed);
        }
    }
}
