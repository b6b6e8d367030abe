using UnityEngine;

/// <summary>
/// Fades the hint in, holds it, fades it out, then destroys its own object; the phases run strictly
/// in order.
/// </summary>
public class TextViewerScript : MonoBehaviour {
	public GUISkin skin;
	public float fieldWidth=100;
    public float fieldHeight=100;
    public string fieldText = "arrows or WASD - move, SPACE - jump \n  R - restart.";
    private float fadeParameter;
    public float fadeInTime=1;
    public float showTime=1;
    public float fadeOutTime=1;
    private bool inFlag;
    private bool showFlag;
	private bool outFlag;
	private float showTimer;
	// Use this for initialization
	void Start () {
	inFlag = true;
	showTimer=0;
	}
	
	// Update is called once per frame
	void Update () {
	if(inFlag==true)
	{
	// A fadeInTime of zero makes this step infinite; it is held at 1 below, so the label jumps
	// straight to full opacity.
	fadeParameter += (1/fadeInTime) * Time.deltaTime;
	if(fadeParameter>=1)
		{
		fadeParameter=1;
		inFlag=false;
		showFlag=true;
		}
	}
	if(showFlag==true)
		{
		showTimer+=Time.deltaTime;
			if(showTimer>=showTime)
			{
			showFlag=false;
			outFlag=true;
			}
		}
	if(outFlag==true)
		{
		fadeParameter -= (1/fadeOutTime) * Time.deltaTime;
			if(fadeParameter<=0)
			{
				Destroy(gameObject);	
			}
		}
		
	}
	
	void OnGUI()
	{
    if(skin)
        GUI.skin = skin;
	// Tinting every following GUI call with fadeParameter as alpha is what makes the label fade.
	GUI.color = new Color(1, 1, 1, fadeParameter);
	// Centred horizontally, and its centre sits a quarter of the way down the screen.
	GUI.Label (new Rect(Screen.width/2-fieldWidth/2, (Screen.height/4) - fieldHeight/2, fieldWidth, fieldHeight), fieldText);
	}
}
