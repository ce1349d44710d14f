/*
 * Turns the bucket about its local x axis while a key or on-screen button is held: Q or the upper
 * button sets ScoopUp and turns it -30 degrees a second, E or the lower button sets ScoopDown and
 * turns it +30. The button rects are sized once in Start and drawn in OnGUI.
 */
using UnityEngine;

public class ExcavatorOperationScript : MonoBehaviour
{
	[HideInInspector] public bool ScoopUp;
	[HideInInspector] public bool ScoopDown;

	public Texture2D scoopUpT;
	public Texture2D scoopDownT;
	public Transform bucket;

	private Rect RectScoopUp;
	private Rect RectScoopDown;

	void Start()
	{
		ScoopUp = false;
		ScoopDown = false;

		RectScoopUp = new Rect((Screen.width * 0.8f), (Screen.height * 0.5f), (Screen.height * 0.2f), (Screen.height * 0.2f));
		RectScoopDown = new Rect((Screen.width * 0.8f), (Screen.height * 0.75f), (Screen.height * 0.2f), (Screen.height * 0.2f));
	}

	void Update()
	{
		bool up = false;
		bool down = false;

		// A finger counts until it ends or leaves the button
		foreach(Touch touch in Input.touches)
		{
			// Touch y counts from the bottom and GUI rects from the top, so y is flipped before
			// the test.
			Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				if(RectScoopUp.Contains(touchPos))
					up = true;
				if(RectScoopDown.Contains(touchPos))
					down = true;
			}
		}

		ScoopUp = up || Input.GetKey(KeyCode.Q);
		ScoopDown = down || Input.GetKey(KeyCode.E);

		if(ScoopUp)
			bucket.Rotate(-30f * Time.deltaTime, 0, 0);
		if(ScoopDown)
			bucket.Rotate(30f * Time.deltaTime, 0, 0);
	}

	void OnGUI()
	{
		GUI.DrawTexture(RectScoopUp, scoopUpT);
		GUI.DrawTexture(RectScoopDown, scoopDownT);
	}
}
