/*
 * Pulls the object straight toward target on every physics step at a constant moveSpeed,
 * overwriting any velocity from collisions or gravity.
 */
using UnityEngine;

public class SporeControllerScript : MonoBehaviour {


    public Transform target;
    private Vector2 vectorToTarget;
    public float moveSpeed;


	void Start () 
    {
	
	}
	
	void Update () 
    {
	
	}

    void FixedUpdate()
    {
        vectorToTarget = target.position - transform.position;
        // Normalizing first makes the speed independent of distance; at zero distance the vector
        // stays zero.
        vectorToTarget.Normalize();

        rigidbody2D.velocity = vectorToTarget * moveSpeed;
    }
}
