using UnityEngine; 

/// <summary>
/// The ladder swings open once it comes within 0.5 of the object tagged ShipLadderTrigger.
/// </summary>
public class ShipLaderScript : MonoBehaviour {
    private float laderRotationSpeed = 0.3f;
    float openAngleTimer = 1.5f;
    private bool laderOpening = false;
    float triggerRadius = 0.5f;
    GameObject ladderTriggrer;

	
	void Start () {
        ladderTriggrer = GameObject.FindGameObjectWithTag("ShipLadderTrigger");
	}
	
	void Update () 
    {
	    if (ladderTriggrer && Vector2.Distance(transform.position, ladderTriggrer.transform.position) <= triggerRadius)
            {
                Destroy(ladderTriggrer);
                laderOpening = true;            
            }
	    if (laderOpening)
        {
            if (openAngleTimer > 0)
            {
                // Rotates 0.3 degrees per frame, so the final angle depends on frame rate: about
                // 27 degrees at 60 fps over 1.5 s.
                transform.Rotate(new Vector3(0, 0, 1), -laderRotationSpeed);
                openAngleTimer -= Time.deltaTime;
            } else
            {
                laderOpening = false;
                // Colliders are removed once it has fully opened.
                foreach (BoxCollider2D boxCollider in gameObject.GetComponents<BoxCollider2D>())
                {
                    Destroy(boxCollider);
                }            
            }

        }
	}
}
