/*
 * Starts the assigned engine sound once when the object starts, if one is set.
 */
using UnityEngine;

public class ShipEngineSoundStarterScript : MonoBehaviour {

    public AudioSource engineSound;
	

	void Start () {
        if(engineSound)
            engineSound.Play();
	}
	
	void Update () {

	}
}
