/*
 * Drives the player character. FixedUpdate tests ground, lava and oxygen-hazard layers under the
 * groundCheck point and sets horizontal velocity. Update turns those results into temperature and
 * oxygen changes, death, jumping, shooting, restarts and the pause menu. Movement speed and jump
 * force both scale by o2Concentration/100, so a leaking suit slows the character. Monster contact,
 * overheating or running out of oxygen set the shared isDead flag; after that input is ignored and
 * resetTime counts down to a scene reload.
 */
using UnityEngine; 

public class ManControllerScript : MonoBehaviour {
	public float maxSpeed = 5f;
    public GUISkin skin;
	public bool facingLeft = true;

	private Animator anim;
	
	public bool haveGun;
	private bool grounded;
    private bool lava;
	public Transform groundCheck;
	private float groundRadius = 0.05f;
    public Transform bulletMarker;
    private bool gunPickStartFlag = false;
    private float gunPickUpTimer = 2f;
	public float resetTime=3f;
	public float jumpForce = 150;
    public float temperature = 40f;
    public float o2Concentration = 100f;

    public AudioSource landigSound;
    public AudioSource deathSound;
    public AudioSource lowO2;
    public AudioSource shotSound;
    public AudioSource biteSound;
    public AudioSource flyingBiteSound;
    public AudioSource lavaStepSound;
    public AudioSource gunPickUpSound;

	public LayerMask whatIsGround;
    public LayerMask whatIsFireDeath;
    public LayerMask whatIsO2Death;

    public GameObject Low02Cinematic;
    public GameObject LowO2Effect;
	public GameObject BulletPrefab;
	
	public bool isDead=false;
	public bool suitBreak=false;
    public int bossDead = 0;
	
	private bool deathFlag=true;
	private bool lowO2Flag=true;
    private bool biteSoundFlag = true;
    private bool lavaStepFlag = true;
    private bool gunPickUpFlag = true;

    private bool landingFlag = false;

    public bool isOnPlatform = false;
    public Vector2 platformDrictionVector;
    public float platformSpeed=0f;
    private Vector2 tempPosition;

    public GameObject inGameMenuPrefab;

    private GameObject bullet;

	// Use this for initialization
	void Awake () 
    {
        bossDead = PlayerPrefs.GetInt("BossDeath");

		// A saved PlayerX of exactly 0 counts as no save, so a checkpoint at x = 0 falls back to
		// the default gravity and the scene's starting position.
		if (PlayerPrefs.GetFloat("PlayerX") != 0) 
        {
			float x=PlayerPrefs.GetFloat("PlayerX");
			float y=PlayerPrefs.GetFloat("PlayerY");
			
			float gravityX=PlayerPrefs.GetFloat("GravityX");
			float gravityY=PlayerPrefs.GetFloat("GravityY");
			
			int haveGunInt=PlayerPrefs.GetInt("HaveGun");
			if (haveGunInt==1)
			{
				haveGun=true;
			} else {
				haveGun=false;
			}


			// Only x and y are saved, so the current z is kept.
			transform.position=new Vector3(x,y,transform.position.z);
			Physics2D.gravity=new Vector2(gravityX, gravityY);

		} else {
		// Physics2D.gravity is global, so it is set on every load, either from the save or to this
		// default of 30 units/s² straight down.
		Physics2D.gravity = new Vector2(0f, -30f);
		}

	}
	
	void Start () 
    {
		anim = GetComponent<Animator>();
        // A scene reload does not reset timeScale, and Update can drop it to 0.01, so Start puts
        // it back to 1.
        Time.timeScale = 1f;
	}
	
	void FixedUpdate () 
    {
		// Grounding is tested with a 0.05-radius circle at groundCheck; the same circle is then
		// tested against the lava and oxygen-hazard layers.
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);

        if (grounded)
        {
            // landingFlag is raised whenever the character is airborne, so the landing sound plays
            // once, on the first grounded physics step after a fall or jump.
            if (landingFlag)
            {
                landigSound.Play();
                landingFlag = false;
            }
        }
        else
        {
            landingFlag = true;
        }

		anim.SetBool("Grounded", grounded);
        
        lava = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsFireDeath);

        // This script never clears suitBreak, so once the hazard layer is touched the leak
        // continues until death or reload.
        if (Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsO2Death))
            suitBreak = true;

        anim.SetFloat("VSpeed", rigidbody2D.velocity.y);

		float move = Input.GetAxis("Horizontal");
		
		// Example: at o2Concentration 50 with the stick held fully, horizontal speed is 1 × 5 ×
		// 0.5 = 2.5; vertical velocity is kept so gravity and jumps are unaffected.
		if (!isDead && !gunPickStartFlag)
        {
			anim.SetFloat("Speed", Mathf.Abs(move));
            if (isOnPlatform)
                rigidbody2D.velocity = new Vector2(move * maxSpeed * (o2Concentration/100f), rigidbody2D.velocity.y);
            else
			    rigidbody2D.velocity = new Vector2(move * maxSpeed*(o2Concentration/100f), rigidbody2D.velocity.y);

		} else {
			// While dead or picking up the gun, horizontal motion stops but the body still falls.
			rigidbody2D.velocity = new Vector2(0f, rigidbody2D.velocity.y);		
		}

		// Flipping follows input direction only, so releasing the stick leaves the character
		// facing its last direction.
		if (move > 0 && facingLeft == true && !isDead && !gunPickStartFlag) {
			Flip();
		} else if (move < 0 && facingLeft == false && !isDead && !gunPickStartFlag) {
			Flip();
		}
	}
	
	void Update () 
    {
        // Movement, flipping and shooting stay blocked during the pickup; the first pickup waits 2
        // s, and the timer then resets to 1 s for any later pickup.
        if (gunPickStartFlag)
        {
            gunPickUpTimer -= Time.deltaTime;
            if (gunPickUpTimer <= 0)
            {
                gunPickUpTimer = 1f;
                gunPickStartFlag = false;
            }
        }


		if (isDead) {
			// resetTime counts scaled game time, so the reload comes about 3 s after death at
			// normal speed.
			resetTime -= Time.deltaTime;
			if(resetTime <0) 
            {
				Application.LoadLevel(Application.loadedLevel);
			}
			// deathFlag makes the death sound and the effect shutdown happen once, although this
			// branch runs every frame until reload.
			if(deathFlag) 
            {
				deathFlag = false;
				deathSound.Play();
                LowO2Effect.SetActive(false);
			}
		}

        if (lava)
        {
		    if (lavaStepSound && lavaStepFlag)
            {
			    lavaStepSound.Play();
                lavaStepFlag = false;
		    }
            // Example: heating at 1000 per second from the resting 40, temperature passes 500
            // after about 0.46 s on lava and is capped near 3000; off lava it cools at 100 per
            // second back toward 40.
            if (temperature < 3000)               
                temperature += Time.deltaTime * 1000f;
        
            if (temperature>500)
            {
                anim.SetBool("Lava", true);
                isDead = true;
                
                GameObject steamObject= GameObject.Find("Steamworks");
                steamObject.GetComponent<Steamworks>().GetAchievementToPlayer("ACHIEVEMENT_OVERHEAT");
            }
        } else
        {
            lavaStepFlag = true;
            if (temperature > 40)
                temperature -= Time.deltaTime * 100f;
        }

        if (suitBreak && !isDead) 
        {
            // lowO2Flag limits the alarm, the effect and the cinematic start to the first frame of
            // the leak; time drops to 1% speed here.
            if (lowO2Flag)
            {
                LowO2Effect.SetActive(true);
                lowO2.Play();
                lowO2Flag = false;
                Low02Cinematic.SetActive(true);
                Time.timeScale = 0.01f;
            }

            // Oxygen drains 10 per second of scaled time; at the 0.01 timeScale set above, that
            // drain is 100 times slower in real time.
            if (o2Concentration >0)
                o2Concentration -= 10f*Time.deltaTime;

            if (o2Concentration <= 0)
            {
                anim.SetBool("LowO2", true);
                isDead = true;
                lowO2.Stop();
                GameObject steamObject = GameObject.Find("Steamworks");
                steamObject.GetComponent<Steamworks>().GetAchievementToPlayer("ACHIEVEMENT_OXYGEN");
            }
        }
		// Jump force scales with oxygen as well: at 100% the push is 150, at 40% only 60.
		if (grounded && Input.GetButtonDown("Jump")&& !isDead) 
        {
			anim.SetBool("Grounded", false);
			rigidbody2D.AddForce(new Vector2(0, jumpForce*(o2Concentration/100f)));
		}

		// Shooting needs the gun, no pickup in progress, an assigned prefab and marker, and at
		// most two existing Bullet-tagged objects, so up to three bullets can be out at once.
		if (Input.GetButtonDown("Fire1")&& !isDead && haveGun && !gunPickStartFlag  && BulletPrefab && bulletMarker && (GameObject.FindGameObjectsWithTag("Bullet").Length <= 2)) {
			anim.SetTrigger("Shot");
            bullet = (GameObject)Instantiate(BulletPrefab, bulletMarker.position, Quaternion.identity);
           
            // The bullet's direction follows facingLeft: -1 fires left, 1 fires right.
            int bulletVector;
            if (facingLeft) bulletVector = -1;
            else bulletVector = 1;

            bullet.GetComponent<BulletControlScript>().bulletDirection = bulletVector;

            if(shotSound)
                shotSound.Play();

			anim.SetBool("ShotBool", anim.GetBool("Shot"));
		}
        
        // R is read with GetKey, so holding it reloads the scene on every frame the key is down.
        if (Input.GetKey(KeyCode.R)) 
            Application.LoadLevel(Application.loadedLevel);

        // The new menu is renamed _InGameMenu so GameObject.Find can detect it, which stops a held
        // Escape from spawning a second copy.
        if (Input.GetKey(KeyCode.Escape) && inGameMenuPrefab && !GameObject.Find("_InGameMenu"))
        {
            GameObject inGameMenu = (GameObject)Instantiate(inGameMenuPrefab);
            inGameMenu.name="_InGameMenu";
        }
	
	}
	
	/// <summary>
	/// Marks the gun as owned and plays the pickup sound only the first time, but reports the gun
	/// achievement on every call.
	/// </summary>
	void GunPickUp() 
    {
	    anim.SetTrigger("GunPickUp");
	    haveGun = true;

        if (gunPickUpFlag)
        {
            gunPickUpSound.Play();
            gunPickUpFlag = false;
        }
        GameObject steamObject = GameObject.Find("Steamworks");
	    steamObject.GetComponent<Steamworks>().GetAchievementToPlayer("ACHIEVEMENT_GET_GUN");       
	}
	
	/// <summary>
	/// A gun pickup destroys the gun object and sets gunPickStartFlag before GunPickUp, which
	/// starts the pickup freeze handled in Update.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) 
    {
		if(other.tag=="Gun") 
        {
			Destroy(other.gameObject);
            gunPickStartFlag = true;
			GunPickUp();
		}
		// Any monster touch kills the character and sets the same LowO2 animator flag as oxygen
		// death; biteSoundFlag stops a later touch from playing another bite sound.
		if(other.tag=="Monster" || other.tag=="FlyingMonster") 
        {
		    if(other.tag=="Monster") 
            {
                if(biteSound && biteSoundFlag)
                biteSound.Play();
		    } 
            else if(flyingBiteSound && biteSoundFlag)
                    flyingBiteSound.Play();

			anim.SetBool("LowO2", true);
			isDead = true;
            biteSoundFlag = false;
		}
	}
	
	/// <summary>
	/// Mirrors the sprite by negating the x scale, which also mirrors any child objects.
	/// </summary>
	void Flip ()
    {
       		facingLeft = !facingLeft;
	    	Vector3 scale = transform.localScale;
            scale.x *= -1;
		    transform.localScale = scale;
	}

    /// <summary>
    /// Draws temperature and oxygen as whole numbers in the top-left corner on each GUI pass.
    /// </summary>
    void OnGUI ()
    {
        GUI.skin = skin;
        GUI.Label(new Rect(10, 20, 150, 100), "T   = " + ((int)temperature).ToString());
        GUI.Label(new Rect(10, 50, 150, 100), "O 2 = " + ((int)o2Concentration).ToString()+"%");
    }
}
