/*
 * Patrols a monster left and right, reversing every moveTime seconds, and kills it when bullets
 * bring monsterHP to zero. On the killing hit, OnTriggerEnter2D reports stats, sets the animator
 * flag, removes circle colliders and plays the death sound. Update then waits until the body has
 * nearly stopped, runs monsterDeathTimer out, removes the box colliders and makes the body
 * kinematic so the corpse stays put.
 */
using UnityEngine;

public class MonsterControllerScript : MonoBehaviour {
	private bool facingLeft = true;
	public float moveForce=1.5f;
	private int moveDirection=-1;
	private float moveTimer;
	public float moveTime=2f;

    private bool isDead=false;
    public float monsterHP = 1f;
    public float monsterDeathTimer = 0.3f;
    private Animator anim;

    public AudioSource monsterDeathSound;
    private bool monsterDeathSoundFlag;
    private bool monsterDeathTimeExpiredFlag;
 
	void Start () 
    {
		moveTimer = moveTime;
		anim = GetComponent<Animator>();
        monsterDeathSoundFlag = false;
	}
	

	void Update () 
    {
        if (isDead)
        {
            // The death timer only runs while the corpse is still, so a body that is still sliding
            // or falling keeps its box colliders.
            if (rigidbody2D.velocity.magnitude <= 0.001f)
            {
                monsterDeathTimer -= Time.deltaTime;
            }

        }
        
        if (monsterDeathTimer <= 0f)
        {
            monsterDeathTimer = 0f;
            monsterDeathTimeExpiredFlag = true;

        }


        if (isDead && monsterDeathTimeExpiredFlag)
        {
           
            foreach (BoxCollider2D boxCollider in gameObject.GetComponents<BoxCollider2D>())
            {
                Destroy(boxCollider);
            }
            rigidbody2D.isKinematic = true;
        }
		// The patrol timer keeps counting after death, but the flip is skipped, so the corpse
		// keeps facing one way.
		moveTimer -= Time.deltaTime;
		if (moveTimer <= 0f && !isDead) 
        {
			moveTimer = moveTime;
			Flip();
			moveDirection = -moveDirection;
		}
	}

    /// <summary>
    /// Lets other scripts read or set the death state directly, without the animation and collider
    /// steps of a bullet kill.
    /// </summary>
    public bool Dead
    {
        get { return isDead; }
        set { isDead = value; }
    }
	
	void FixedUpdate () 
    {
        if (!isDead)
        {
            rigidbody2D.velocity = new Vector2(moveForce * moveDirection, rigidbody2D.velocity.y);
        }
	}
	
	void Flip () {
		facingLeft = !facingLeft;
		Vector3 scale = transform.localScale;
        scale.x *= -1;
		transform.localScale = scale;
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            Destroy(other.gameObject);
            // Each bullet takes 10 HP, so the default 1 HP dies to a single hit.
            monsterHP -= 10f;
            if (monsterHP <= 0f && !isDead)
            {
                GameObject.Find("EnemyDataSender").GetComponent<GameSteamStats>().SendSnakeStats();
                isDead = true;
                anim.SetBool("Dead", true);

                foreach (CircleCollider2D circleCollider in gameObject.GetComponents<CircleCollider2D>())
                {
                    Destroy(circleCollider);
                }

                if (monsterDeathSound && !monsterDeathSoundFlag)
                    monsterDeathSound.Play();

                monsterDeathSoundFlag = true;
            }

        }
    }
}
