/*
 * Fires bullet prefabs from the barrel with a rate limit and aims by setting the barrel's world z
 * rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gun : MonoBehaviour
{
    public GameObject bulletPrefab;

    public Transform barrelStart;

    public Transform barrelEnd;

    public float bulletSpeed = 5;

    public float fireRate = 1;

    private bool canFire = true;

    public void PullTrigger()
    {
        if (canFire)
        {
            // The bullet is unparented, and its velocity follows barrelEnd's right axis at
            // bulletSpeed.
            GameObject bullet = Instantiate(bulletPrefab, barrelEnd.position, barrelStart.rotation);
            bullet.transform.parent = null;
            bullet.GetComponent<Rigidbody2D>().velocity = barrelEnd.transform.right.normalized * bulletSpeed;

            StartCoroutine(FiringDelay());
        }
    }

    private IEnumerator FiringDelay()
    {
        canFire = false;
        // The delay is 1/fireRate seconds, so a fireRate of 2 allows one shot every 0.5 s.
        yield return new WaitForSeconds(1f / fireRate);
        canFire = true;
    }

    public void PointAt(Vector2 worldPos)
    {
        Vector2 dir = worldPos - (Vector2)barrelStart.position;
        // The angle is taken from the world's right, as it is set as a world rotation.
        float angle = Vector2.SignedAngle(Vector2.right, dir);
        // A target straight above the barrel gives 90 degrees, and one straight to the left gives
        // 180.
        barrelStart.rotation = Quaternion.Euler(0, 0, angle);
    }

    /// <summary>
    /// Sets an absolute angle; it does not add to the current rotation.
    /// </summary>
    public void RotateByAngle(float angle)
    {
        barrelStart.rotation = Quaternion.Euler(0, 0, angle);
    }
}
