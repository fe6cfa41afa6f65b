using UnityEngine;

public partial class Gun : MonoBehaviour
{
	public GameObject bulletPrefab;
	public Transform barrelStart, barrelEnd;
	public float bulletSpeed, fireRate;

	public void PullTrigger()
	{
		// The bullet is parented to barrelStart, so it moves with the gun unless a component on it
		// changes that.
		GameObject bullet = Instantiate(bulletPrefab, barrelEnd.position, transform.rotation, barrelStart);
		Destroy(bullet, 4);
		// The collider is turned off at spawn, so the bullet cannot hit anything unless something
		// turns it back on.
		bullet.GetComponent<BoxCollider2D>().enabled = false;
		// Direction is taken from the first child toward the gun's pivot, not from barrelStart to
		// barrelEnd.
		bullet.GetComponent<Rigidbody2D>().velocity = (transform.GetChild(0).position - transform.position).normalized * bulletSpeed;
		StartCoroutine(Fire());
	}

	/// <summary>
	/// Points the gun's +x axis to the specified worldPosition
	/// </summary>
	public void PointAt(Vector2 worldPos)
	{
		transform.right = ((Vector2)worldPos - (Vector2)transform.position).normalized;
	}

	/// <summary>
	/// Rotates the gun by the angle width in the worldspace
	/// </summary>
	public void RotateByAngle(float angle)
	{
		transform.Rotate(new Vector3(0, 0, angle));
	}
}
