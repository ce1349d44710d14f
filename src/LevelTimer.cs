/*
 * Counts the level time down until LandingPoint.reachedFirstLP is set, and calls pause.GameOver
 * once it hits zero.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {
    public GUIStyle timerText;
	public float timer=60;

	private Pause pause;

	void Start(){
        // Font size is 7.5% of the screen width.
        timerText.fontSize = Screen.width * 75 / 1000;
	}

    void Awake()
    {
        pause = gameObject.GetComponent<Pause>();
    }

	void Update(){
		if(!LandingPoint.reachedFirstLP){
			timer-=Time.deltaTime;
		}

		// Checking Gameover first means GameOver is called only once.
		if(timer <= 0 && !Pause.Gameover){
			timer=0;
			pause.GameOver();
		}
	}

	void OnGUI(){
		if(!Pause.p && !LandingPoint.reachedFirstLP){
			GUI.color=new Color(1,1,1,0.75f);
			GUI.Label(new Rect(Screen.width*0.37f,Screen.height*0.025f,Screen.width*0.25f,Screen.height*0.25f),string.Empty+(Mathf.FloorToInt(timer)),timerText);
		}
	}
}
