using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rb2D;
    [SerializeField] private float bulletSpeed;
    public ColorType Color;

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame to keep the upward speed at bulletSpeed.
        rb2D.linearVelocityY = bulletSpeed;
    }
}
