/*
 * Runs a weak point tied to a hive: once the hive's HP is zero, the point opens, counts down, then
 * spawns a spore aimed at the hive and closes. While it is open, bullets damage it, and the boss
 * body's bulletTranperent flag stays true until the spore is sent. At zero HP it calls the boss
 * body's Hit, drops its circle colliders, plays its death trigger and removes its own script.
 * Clearing sporeSent once hive HP is above zero again lets the cycle repeat.
 */
using UnityEngine;

public class WeakPointControllerScript : MonoBehaviour {

    public GameObject connectedHive;
    private Animator anim;
    public bool isOpened = false;
    public bool sporeSent = false;
    public float sporePrepearingTime = 5f;
    public float sporePretearingTimer;
    public GameObject sporePrefab;
    GameObject spore;
    public float HP = 100f;
    public GameObject bossBody;
    public AudioSource takeDamageSound;
    public AudioSource deathSound;
    private bool deathSoundFlag=false;
	// Use this for initialization
	void Start()
    {
        anim = GetComponent<Animator>();
        sporePretearingTimer = sporePrepearingTime;
    }
	
	// Update is called once per frame
	void Update()
    {


        // The countdown runs only while the point is open and no spore is out.
        if (isOpened == true && sporeSent == false)
        {
            sporePretearingTimer -= Time.deltaTime;
            if (sporePretearingTimer <= 0)
            {

                // Resetting the timer gives the next opening a full countdown.
                sporePretearingTimer = sporePrepearingTime;
                spore = (GameObject)Instantiate(sporePrefab, transform.position, Quaternion.identity);
                spore.GetComponent<SporeControllerScript>().target = connectedHive.transform;
                anim.SetTrigger("SporeReady");
                sporeSent = true;
                isOpened = false;
                if (bossBody)
                    bossBody.GetComponent<BossMoveControllerScript>().bulletTranperent = false;
            }
        }

        if (sporeSent == true)
            anim.SetTrigger("SporeReady");

        // While the hive is dead and no spore is pending, this reopens the point every frame.
        if(connectedHive.GetComponent<HiveControllerScript>().HP<=0 && sporeSent == false)
        {
            isOpened = true;
            anim.SetTrigger("Open");
             if (bossBody)
                    bossBody.GetComponent<BossMoveControllerScript>().bulletTranperent = true;
        }

        // Once the hive has HP again, clearing sporeSent lets a later hive death reopen the point.
        if (connectedHive.GetComponent<HiveControllerScript>().HP > 0 && sporeSent == true)
        {
            sporeSent  = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //если поймали пулю то получаем урон
        if (other.gameObject.tag == "Bullet")
        {         
            
            // Bullets hitting a closed point are neither destroyed nor counted here.
            if (isOpened == true)
            {
                
                Destroy(other.gameObject);
                HP -= 10f;
                if (takeDamageSound)
                {
                    takeDamageSound.Play();
                }
                if (HP <= 0)
                {
                    if (bossBody)
                        bossBody.GetComponent<BossMoveControllerScript>().Hit();
                    // Removing every circle collider stops any later trigger hits.
                    foreach (CircleCollider2D collider in gameObject.GetComponents<CircleCollider2D>())
                    {
                        Destroy(collider);
                    }
                    anim.SetTrigger("Death");
                    if(!deathSoundFlag)
                    if (deathSound)
                    {
                        deathSound.Play();
                        deathSoundFlag = true;
                    }

                    // Only this component is destroyed, so the GameObject and its Animator remain
                    // for the death animation.
                    Destroy(this);
                }
            }       
        }
    }

}
