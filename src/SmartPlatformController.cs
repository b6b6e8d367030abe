/*
 * Slides a platform in a straight line toward RoutePoint once the player first comes within
 * smartPlatformRadius, and stops it when it gets within routePointRadius of that point. The
 * direction is fixed at Start from the starting position, so the platform makes one trip and never
 * returns. The first approach also reports an achievement.
 */
using UnityEngine;

public class SmartPlatformController : MonoBehaviour {

    public bool smartPlatform;
    public float smartPlatformRadius=2.0f;
    public float smartPlatformSpeed = 2.0f;
    public Transform RoutePoint;
    public float routePointRadius = 0.1f;

    private bool movePlatform;
    private Vector2 routeDirection;
    private GameObject player;
    private Vector2 routePoint;
    private float routeDistance;
    
    private bool startFlag = false;

    private bool achievementFlag = false;

	void Start () {
        // An object tagged Player must exist at Start, since Update reads its position every
        // frame.
        player = GameObject.FindWithTag("Player");
        routePoint = new Vector2(RoutePoint.transform.position.x, RoutePoint.transform.position.y);
        routeDirection = new Vector2(routePoint.x - transform.position.x, routePoint.y - transform.position.y);
        routeDirection.Normalize();
        routeDistance = Vector2.Distance(routePoint, transform.position);
	}
	
	void Update () {
        // startFlag makes this a one-time start, so later approaches do nothing.
        if (Vector3.Distance(transform.position, player.transform.position)<= smartPlatformRadius && !startFlag)
        {
            movePlatform = true;
            startFlag = true;
            if (!achievementFlag)
            {
                GameObject steamObject = GameObject.Find("Steamworks");
                steamObject.GetComponent<Steamworks>().GetAchievementToPlayer("ACHIEVEMENT_RED_AND_DODGY");
                achievementFlag=true;
            }
        }

        if (movePlatform)
        {
            // Example: speed 2 moves the platform 2 units per second, so a point 4 units away is
            // reached after about 2 s.
            transform.position = transform.position + ((Vector3)routeDirection)* smartPlatformSpeed* Time.deltaTime;
            if (Vector2.Distance(transform.position, routePoint) < routePointRadius) movePlatform = false;
        }

	}
}
