/*
 * Gives a fish's bubble hit points equal to the fish's color value and lets colored bullets wear
 * it down, adding points and repainting it as HP drops. At zero or below the bubble is destroyed,
 * and the fish drops under gravity after a small upward hop.
 */
using UnityEngine;
using static ColorIntMap;

public class BubbleBehaviour : MonoBehaviour
{
    [SerializeField] private Rigidbody2D fishRB;
    [SerializeField] private ColorType color;
    [SerializeField] private float FishJumpPower = 3f;

    public int HP;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Start runs after the spawner has assigned FishColor, so HP matches it: a Green fish's
        // bubble starts at 2.
        color = GetComponentInParent<FishBehaviour>().FishColor; 
        HP = ColorIntMap.ColorToIntValue[color]; 

        ChangeColor();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Bullet")
        {
            HP -= ColorIntMap.ColorToIntValue[collision.GetComponent<BulletBehaviour>().Color];

            // Points are capped at the HP that was left. With HP 2 and a Red bullet worth 4, HP
            // becomes -2 and the score rises by -2 + 4 = 2.
            if (HP < 0)
            {
                Scoreboard.Score += HP + ColorIntMap.ColorToIntValue[collision.GetComponent<BulletBehaviour>().Color];
            }
            else
            {
                Scoreboard.Score += ColorIntMap.ColorToIntValue[collision.GetComponent<BulletBehaviour>().Color];
            }

            ChangeColor();

            if (HP <= 0)
            {
                fishRB.gravityScale = 1;
                fishRB.AddForceY(FishJumpPower, ForceMode2D.Impulse);
                fishRB.linearVelocityX = 0f;
                Destroy(gameObject);
                AudioManager.Instance.bubblePopSound.Play();
            }
            else
            {
                AudioManager.Instance.bubbleHitSound.Play();
            }
            Destroy(collision.gameObject);
        }
    }

    private void ChangeColor()
    {
        // HP values 4 to 1 repaint the bubble in the color worth that value. Zero or below matches
        // no case and leaves the color as it is.
        switch (HP)
        {
            case 4:
                GetComponent<SpriteRenderer>().color = Color.red;
                break;

            case 3:
                GetComponent<SpriteRenderer>().color = Color.blue;
                break;

            case 2:
                GetComponent<SpriteRenderer>().color = Color.green;
                break;

            case 1:
                GetComponent<SpriteRenderer>().color = Color.yellow;
                break;
        }
    }
}
