/*
 * Acts as a one-shot trigger: the first time the player enters, it asks the object named
 * _MusicController to start a track, stop a track or stop everything, then destroys itself. The
 * controller is looked up once at Start; if none is found, the trigger still destroys itself
 * without changing the music.
 */
using UnityEngine;

public class MusicTriggerScript : MonoBehaviour {

    private GameObject musicController;
    public int trackNumber;
    public enum tAction { Start, Stop, StopAll }
    public tAction triggerAction;
    private bool triggerActionFlag;

	void Start () 
    {
        triggerActionFlag = false;
        musicController = GameObject.Find("_MusicController");
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // triggerActionFlag blocks a second action within the same frame, before Destroy takes
        // effect.
        if (!triggerActionFlag)
            if (other.tag == "Player")
            {
                triggerActionFlag = true;
                if ((triggerAction == tAction.Start) && musicController)
                {
                    musicController.GetComponent<MusicControllerScript>().StartTrack(trackNumber);
                }

                if ((triggerAction == tAction.Stop) && musicController)
                {
                    musicController.GetComponent<MusicControllerScript>().StopTrack(trackNumber);
                }

                if ((triggerAction == tAction.StopAll) && musicController)
                {
                    musicController.GetComponent<MusicControllerScript>().StopAll();
                }
                Destroy(this.gameObject);
            }
    }
}
