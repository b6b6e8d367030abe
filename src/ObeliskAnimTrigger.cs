/*
 * When the player enters, starts the obelisk animation on the main camera's CameraScript, then
 * removes itself so it fires only once.
 */
using UnityEngine;

public class ObeliskAnimTrigger : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Camera.main.GetComponent<CameraScript>().StartObeliskAnim();
        
            Destroy(this.gameObject);
        }
        
    }
}
