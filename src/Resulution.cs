using UnityEngine;

public class Resulution : MonoBehaviour {
	void Awake(){
		// Awake runs before any Start, so the fullscreen 1280x720 mode is requested before other
		// scripts set up.
		Screen.SetResolution(1280,720,true); 
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
