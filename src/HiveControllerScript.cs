using UnityEngine;

/// <summary>
/// Hive of the boss. Bullets take 10 HP while it has any; a spore that reaches it restores the
/// starting HP, which closes its weak point's cycle.
/// </summary>
public class HiveControllerScript : MonoBehaviour {

    public float HP = 100f;
    private float startHP;

	void Start ()
    {
        startHP = HP;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" && HP > 0)
        {
            Destroy(other.gameObject);
            HP -= 10f;
        }

        if (other.GetComponent<SporeControllerScript>())
        {
            Destroy(other.gameObject);
            HP = startHP;
        }
    }
}
