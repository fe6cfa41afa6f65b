/*
 * Moves a fish sideways at a constant speed while it bobs between two heights fixed once at spawn.
 * When it touches a trigger tagged Boot, it adds its color value to the score and is destroyed.
 */
using UnityEngine;

public class FishBehaviour : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private float horizontalSpeed;
    [SerializeField] private float vertikalSpeed;
    [SerializeField] private float vertikalMinMoveRange;
    [SerializeField] private float vertikalMaxMoveRange;
    [SerializeField] private bool isFalling;

    /// <summary>
    /// This field hides the inherited transform property. Awake fills it before Start and Update
    /// use it.
    /// </summary>
    Transform transform;
    private Vector3 topBorderVertikalPosition;
    private Vector3 bottomBorderVertikalPosition;
    public ColorType FishColor;
    public int directionValue;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Each border gets its own random distance, so the band need not be centered on the spawn
        // height.
        topBorderVertikalPosition = new (transform.position.x , transform.position.y + VertikalMoveRange());
        bottomBorderVertikalPosition = new (transform.position.x, transform.position.y - VertikalMoveRange());

        // The first movement is always downward, whatever value the Inspector holds.
        isFalling = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFalling)
        {
            transform.position = new Vector3(transform.position.x,transform.position.y - vertikalSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + vertikalSpeed * Time.deltaTime);
        }

        // The direction flips only after a border has been crossed, so the fish overshoots by at
        // most one frame's step.
        if (transform.position.y > topBorderVertikalPosition.y)
        {
            isFalling = true;
        }
        if (transform.position.y < bottomBorderVertikalPosition.y)
        {
            isFalling = false;
        }

        // directionValue comes from the spawner and scales horizontalSpeed, so its sign picks the
        // direction and zero stops sideways motion.
        rb.linearVelocityX = horizontalSpeed * directionValue;

    }

    private float VertikalMoveRange()
    {
        // A random t from 0 to 1 puts the result between the two ranges. With max 3 and min 1, t =
        // 0.25 gives 2.5.
        return Mathf.Lerp(vertikalMaxMoveRange,vertikalMinMoveRange,Random.Range(0f,1f));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Boot" && collision.tag != "Bullet")
        {
            AudioManager.Instance.fishCaughtSound.Play();
            // A Red fish adds 4.
            Scoreboard.Score += ColorIntMap.ColorToIntValue[FishColor];
            Destroy(gameObject);
        }
    }

    private void ChangeColor()
    {
        switch (FishColor)
        {
            case ColorType.Red:
                GetComponent<SpriteRenderer>().color = Color.red;
                break;

            case ColorType.Blue:
                GetComponent<SpriteRenderer>().color = Color.blue;
                break;

            case ColorType.Green:
                GetComponent<SpriteRenderer>().color = Color.green;
                break;

            case ColorType.Yellow:
                GetComponent<SpriteRenderer>().color = Color.yellow;
                break;
        }
    }
}
