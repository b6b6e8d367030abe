using UnityEngine;

/// <summary>
/// Draws the version string in the top-left corner every GUI pass.
/// </summary>
public class VersionHelperScript : MonoBehaviour {
	public GUISkin skin;
	public string version_code="0.1.7";
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
    if(skin)
        GUI.skin = skin;
	// Shows "version:0.1.7" with the default value.
	GUI.Label (new Rect(10, 20, 150, 100), "version:"+version_code);
	}
}
