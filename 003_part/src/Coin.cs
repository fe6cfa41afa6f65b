/*
 * Starting the activity launches the coin upward with an impulse and plays a sound, and any
 * collision triggers the landed animation.
 */
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour, IBackgroundActivity
{

    [SerializeField] Rigidbody2D rb;
    [SerializeField] BoxCollider2D boxCollider;
    [SerializeField] Animator anim;
    [SerializeField] AudioClip clip;

    public void StartActivity(int choiceIndex)
    {
        // The same upward impulse of 10 is applied whatever choiceIndex is passed.
        rb.AddForce(new Vector2(0, 10), ForceMode2D.Impulse);
        AudioManager.Instance.PlaySound(clip);
    }

 
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Runs on each new collision, not only the first one.
        anim.SetTrigger("landed");
    }
}
