/*
 * Ends the game when the player touches it: stops all music if the controller exists, reports the
 * final achievement and loads scene 3.
 */
using UnityEngine;

public class ObeliskControllerScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
        
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The music is stopped explicitly because the controller object survives scene loads.
            GameObject musicController = GameObject.Find("_MusicController");
            if (musicController)
                musicController.GetComponent<MusicControllerScript>().StopAll();
            
            GameObject steamObject = GameObject.Find("Steamworks");
            steamObject.GetComponent<Steamworks>().GetAchievementToPlayer("ACHIEVEMENT_THE_END");
            Application.LoadLevel(3);
        }

    }
}
