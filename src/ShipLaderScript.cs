/*
 * Opens a ladder once the object comes within 0.5 units of the object tagged ShipLadderTrigger.
 * The trigger object is destroyed, the ladder then rotates clockwise for 1.5 s, and afterwards its
 * box colliders are removed. The trigger is found once at Start, and destroying it keeps the
 * distance check from firing again.
 */
using UnityEngine; 

public class ShipLaderScript : MonoBehaviour {
    private float ladderRotationSpeed = 18f;
    float openAngleTimer = 1.5f;
    private bool ladderOpening = false;
    float triggerRadius = 0.5f;
    GameObject ladderTrigger;

	
	void Start () {
        ladderTrigger = GameObject.FindGameObjectWithTag("ShipLadderTrigger");
	}
	
	void Update () 
    {
	    // Distance is compared in 2D.
	    if (ladderTrigger && Vector2.Distance(transform.position, ladderTrigger.transform.position) <= triggerRadius)
            {
                Destroy(ladderTrigger);
                ladderOpening = true;            
            }
	    if (ladderOpening)
        {
            if (openAngleTimer > 0)
            {
                // Rotates 18 degrees per second, so it opens about 27 degrees over 1.5 s.
                transform.Rotate(new Vector3(0, 0, 1), -ladderRotationSpeed * Time.deltaTime);
                openAngleTimer -= Time.deltaTime;
            } else
            {
                ladderOpening = false;
                foreach (BoxCollider2D boxCollider in gameObject.GetComponents<BoxCollider2D>())
                {
                    Destroy(boxCollider);
                }            
            }

        }
	}
}
