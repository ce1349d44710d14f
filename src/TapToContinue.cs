/*
 * Shows a title screen that starts analytics, applies the saved sound setting, fades a "TAP TO
 * CONTINUE" label in and out, and loads scene 1 on any key press.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour 
{
	public Texture2D tapBG;
	public GUIStyle style;
	
	public AudioClip click;
	// Use this for initialization
	void Start () 
	{
		if(GoogleAnalyticsV3.instance != null)
		{
			GoogleAnalyticsV3.instance.LogScreen("TapScreen");
			GoogleAnalyticsV3.instance.StartSession();
		}
		
		
		if(PlayerPrefs.GetString("Sound") == "FALSE")
			AudioListener.volume = 0;
		else AudioListener.volume = 1;
		
		val = 1;
		positive = false;
		
		// Integer scaling by width: 1920 pixels gives 144.
		style.fontSize = Screen.width*75/1000;
	}
	private float val;
	private bool positive;
	void Update()
	{
		if(Input.anyKeyDown)
				{
					audio.PlayOneShot(click);
					Application.LoadLevel(1);
				}
		if(positive)
		{
			// Lerp only approaches its target, so aiming past the bounds at 1.2 and -0.2 lets val
			// cross 1 and 0 and flip direction.
			val = Mathf.Lerp(val,1.2f,0.02f);
			if(val>=1f)
				positive = false;
		}
		else
		{
			val = Mathf.Lerp(val,-0.2f,0.02f);
			if(val<=0f)
				positive = true;
		}
	}
	
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height),tapBG);
		GUI.color = new Color(1f,1f,1f,val);
		GUI.Label(new Rect(Screen.width*0.325f,Screen.height*0.7f,Screen.width*0.6f,Screen.height*0.3f),"TAP TO CONTINUE",style);
	}
}
