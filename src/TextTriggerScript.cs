/*
 * Acts as a one-shot trigger: when the player enters, it spawns the text viewer prefab at the
 * origin, copies size, message and fade timings into its TextViewerScript, then destroys itself.
 * Nothing happens if no prefab is assigned.
 */
using UnityEngine;

public class TextTriggerScript : MonoBehaviour {

    public GameObject textViewerPref;

    public float textFieldWidth;
    public float textFieldHeight;
    public string textMessage;
    public float fadeInTime;
    public float showTime;
    public float fadeOutTime;

    void Start () {
	}
	
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && textViewerPref)
        {
            // The values are set right after Instantiate, so they are in place before the viewer's
            // Start runs, though after its Awake.
            GameObject newtext = (GameObject)Instantiate(textViewerPref, new Vector3(0, 0, 0), Quaternion.identity);
            newtext.GetComponent<TextViewerScript>().fieldWidth = textFieldWidth;
            newtext.GetComponent<TextViewerScript>().fieldHeight = textFieldHeight;
            newtext.GetComponent<TextViewerScript>().fieldText = textMessage;
            newtext.GetComponent<TextViewerScript>().fadeInTime = fadeInTime;
            newtext.GetComponent<TextViewerScript>().fadeOutTime = fadeOutTime;
            newtext.GetComponent<TextViewerScript>().showTime = showTime;
            // Destroying the trigger makes the message show only once.
            Destroy(gameObject);
        }

    }
}
