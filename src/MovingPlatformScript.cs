/*
 * Moves a platform in a loop through route points whose positions are copied once at Start, so
 * later moves of those Transforms do not change the route. FixedUpdate switches to the next point
 * when within routePointRadius and steps toward it at platformSpeed. With startByTrigger set, the
 * platform waits until something enters its trigger. Objects inside the trigger are parented to
 * the platform so they ride along, and the player also receives the platform's speed, direction
 * and isOnPlatform flag.
 */
using UnityEngine; 
using System.Collections.Generic;

public class MovingPlatformScript : MonoBehaviour {

    public List<Transform> routePoints;
    public bool startByTrigger = false;
    
    public float routePointRadius = 0.1f;
    public float platformSpeed=1f;

    private Vector3 activeRoutePoint;
    private int routePointNumber;

    private List<Vector3> InnerRoutePoints;
    private Vector2 routeDirection;

    private bool movePlatform;



void Start () 
    {
        if (startByTrigger)
            movePlatform = false;
        else
            movePlatform = true;

        InnerRoutePoints = new List<Vector3>();
        for (int i=0; i<routePoints.Count; i++)
            InnerRoutePoints.Add(routePoints[i].transform.position);
        
        routePointNumber = 0;
        // At least one route point is needed, since index 0 is read here.
        activeRoutePoint = InnerRoutePoints[routePointNumber];

	}
	
	void FixedUpdate () 
    {
		
        // Distance is measured in 2D, ignoring z; after the last point the index wraps to 0, so
        // the route is a closed loop.
        if (Vector2.Distance(transform.position, activeRoutePoint) < routePointRadius)
        {
            routePointNumber++;
            if (routePointNumber > InnerRoutePoints.Count-1)
                routePointNumber = 0;
            activeRoutePoint = InnerRoutePoints[routePointNumber];
        }

        routeDirection = new Vector2(activeRoutePoint.x - transform.position.x, activeRoutePoint.y - transform.position.y);
        // Normalizing makes speed independent of distance to the point; at platformSpeed 1 the
        // platform moves 1 unit per second.
        routeDirection.Normalize();

        if (movePlatform)
            transform.position = new Vector3(transform.position.x + routeDirection.x * platformSpeed * Time.deltaTime, transform.position.y + routeDirection.y * platformSpeed * Time.deltaTime, transform.position.z);
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only objects with no parent are adopted, so anything already parented elsewhere is left
        // alone.
        if(!other.gameObject.transform.parent)
          other.gameObject.transform.parent = transform;
        if (startByTrigger) movePlatform = true;
    }

    /// <summary>
    /// This runs on every physics step while an object is inside, so an object whose parent was
    /// cleared is picked up again.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
       if (other.gameObject.tag == "Player")
        {
            other.gameObject.GetComponent<ManControllerScript>().platformSpeed = platformSpeed;
            other.gameObject.GetComponent<ManControllerScript>().platformDrictionVector = routeDirection;
            other.gameObject.GetComponent<ManControllerScript>().isOnPlatform = true;

        }
        if (!other.gameObject.transform.parent)
            other.gameObject.transform.parent = transform;
    }
    
    
    void OnTriggerExit2D(Collider2D other)
    {
        // Exit lets go only of what this platform holds.
        if (other.gameObject.transform.parent == transform)
            other.gameObject.transform.parent = null;
        // isOnPlatform is cleared for any leaving object that has the player script, even if this
        // platform did not parent it.
        ManControllerScript man = other.gameObject.GetComponent<ManControllerScript>();
        if (man)
            man.isOnPlatform = false;
    }

}
