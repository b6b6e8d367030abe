using UnityEngine;

/// <summary>
/// Boss body. It stops bullets unless bulletTranperent is set by an open weak point; each weak
/// point that dies takes one of hitCount, and at none the boss dies.
/// </summary>
public class BossMoveControllerScript : MonoBehaviour {

    public bool bulletTranperent = false;
    public int hitCount = 3;
    private Animator anim;

	void Start ()
    {
        anim = GetComponent<Animator>();
	}

    public void Hit()
    {
        hitCount--;
        if (hitCount <= 0)
        {
            anim.SetBool("Death", true);
            // Read by ManControllerScript.Awake.
            PlayerPrefs.SetInt("BossDeath", 1);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" && !bulletTranperent)
            Destroy(other.gameObject);
    }
}
