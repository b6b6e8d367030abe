/*
 * Shows a delete-saved-data prompt where Y wipes all PlayerPrefs and N only closes it.
 */
using UnityEngine;

public class deleteSaveQuestionScript : MonoBehaviour {
	public GUISkin menuSkin;
	private float stopTimeCoefficient=0.0000000001f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyUp(KeyCode.Y))
			{
				// DeleteAll clears every PlayerPrefs key the application stored.
				PlayerPrefs.DeleteAll();
				Destroy(gameObject);
			}
		if(Input.GetKeyUp(KeyCode.N))
			{
				Destroy(gameObject);
			}
	}
	void OnGUI(){
		if(menuSkin){
			GUI.skin = menuSkin;
		}
		GUI.Label(new Rect(Screen.width/2-160,Screen.height/2-50,320,30), "Delete saved data? ( Y / N )");	
	}
}
