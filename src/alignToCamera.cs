using UnityEngine;

public class alignToCamera : MonoBehaviour {
	GameObject Cam;

	// Use this for initialization
	void Start () {
	Cam = GameObject.FindWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () {
		if(Cam){
			// z is kept so the object stays on its own depth layer while following the camera in x
			// and y.
			transform.position = new Vector3(Cam.transform.position.x,Cam.transform.position.y,transform.position.z);
		}
	}
}
