using UnityEngine;

/// <summary>
/// Flies horizontally in bulletDirection (-1 or 1, set by the shooter) and goes away after
/// bulletLifeTime, which frees the player's three-bullet limit.
/// </summary>
public class BulletControlScript : MonoBehaviour {

    public int bulletDirection = 1;
    public float bulletSpeed = 10f;
    public float bulletLifeTime = 1f;

	void Update ()
    {
        transform.position = transform.position + new Vector3(bulletDirection * bulletSpeed * Time.deltaTime, 0, 0);

        bulletLifeTime -= Time.deltaTime;
        if (bulletLifeTime <= 0)
            Destroy(gameObject);
	}
}
