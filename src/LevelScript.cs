/*
 * Sets up one level run and ends it, using the level number saved in PlayerPrefs under
 * "LoadedLevel". Awake sets the shared static state and direction on LevelControl and the
 * HeliTruckExcavTimer start value before Start calls ChangeState. Other code sets the static
 * reached flag, which starts a fade to black. Once the screen is fully black, levels 1–5 are
 * cleared, while levels 6–8 move the state one step forward or back and reload the same scene. The
 * Get methods pick spawn and target transforms from the inspector arrays, by level number and
 * direction.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	public Transform[] dummyTruckPosition=new Transform[6];
	public Transform[] truckPosition=new Transform[3];
	public Transform[] truckPoint=new Transform[3];
	public Transform[] excavPoint=new Transform[3];	
	public Transform[] roadSnowPosition=new Transform[3];
	public Transform[] dummyTruckTrailer=new Transform[3];
	public Transform[] dummyTrailerPosition=new Transform[3];
    public Transform heliPosition;
    public Texture2D blackT;
	/// <summary>
	/// Static flag set from outside to signal that the target was reached; Update clears it on the
	/// frame it is seen.
	/// </summary>
	public static bool reached;

    private LevelControl levelCTRL;
	private bool blackout;
    private bool done;
    private bool screenIsBlack;
    private float val;

    /// <summary>
    /// Resets every flag, including the static reached flag, since a reload keeps static values;
    /// levelCTRL is already set because Awake runs first.
    /// </summary>
    void Start(){
		reached=false;
		blackout=false;
        done = false;
        screenIsBlack = false;
        val = 0;
        levelCTRL.ChangeState ();
    }

    void Awake()
    {
        levelCTRL = gameObject.GetComponent<LevelControl>();
        // Levels 1–5 always start from a fixed state. Levels 6–8 only set a state when
        // currentState is 0, so a state carried across a reload is kept.
        switch (PlayerPrefs.GetInt("LoadedLevel"))
        {
            case 1:
                LevelControl.currentState = 1;
                LevelControl.reverse = false;
                HeliTruckExcavTimer.timer = 8 * 60;
                break;
            case 2:
                LevelControl.currentState = 2;
                LevelControl.reverse = false;
                HeliTruckExcavTimer.timer = 8 * 60;
                break;
            case 3:
                LevelControl.currentState = 3;
                LevelControl.reverse = false;
                HeliTruckExcavTimer.timer = 8 * 60;
                break;
            case 4:
                LevelControl.currentState = 2;
                LevelControl.reverse = true;
                HeliTruckExcavTimer.timer = 8 * 60;
                break;
            case 5:
                LevelControl.currentState = 1;
                LevelControl.reverse = true;
                HeliTruckExcavTimer.timer = 8 * 60;
                break;
            case 6:
                if (LevelControl.currentState == 0)
                {
                    LevelControl.currentState = 1;
                    LevelControl.reverse = false;

                    HeliTruckExcavTimer.timer = 8 * 60;
                }
                break;
            case 7:
                if (LevelControl.currentState == 0)
                {
                    LevelControl.currentState = 2;
                    LevelControl.reverse = true;
                    HeliTruckExcavTimer.timer = 8 * 60;
                }
                break;
            case 8:
                if (LevelControl.currentState == 0)
                {
                    LevelControl.currentState = 1;
                    LevelControl.reverse = false;
                    // Level 8 gets 10 minutes; every other case gets 8 minutes.
                    HeliTruckExcavTimer.timer = 10 * 60;
                }
                break;
            default:
                break;
        }
        // Fallback for unknown level numbers, or any case that left the state at 0: start at state
        // 1, moving forward.
        if (LevelControl.currentState == 0)
        {
            LevelControl.currentState = 1;
            LevelControl.reverse = false;
        }
    }

	void Update(){
		if(blackout){
			// Lerping toward 1.2 rather than 1.0 lets val reach 1.0 in finite time. Example: val 0
			// with deltaTime 0.02 gives 0.024 on the first frame.
			val=Mathf.Lerp(val,1.2F,Time.deltaTime);
            if (val >= 1.0f)
            {
                val = 1.0f;
                screenIsBlack = true;
            }
		}

		if(reached){
			reached=false;
			blackout=true;
			// Marks the mission as completing only on the final leg. That is any leg for levels
			// 1–5, state 3 for level 6, state 1 for level 7, and state 1 in reverse for level 8.
			if(PlayerPrefs.GetInt("LoadedLevel") < 6 && PlayerPrefs.GetInt("LoadedLevel") > 0){
				Pause.missionCompleting=true;
			}else if(PlayerPrefs.GetInt("LoadedLevel") == 6 && LevelControl.currentState == 3){
				Pause.missionCompleting=true;
			}else if(PlayerPrefs.GetInt("LoadedLevel") == 7 && LevelControl.currentState == 1){
				Pause.missionCompleting=true;
			}else if(PlayerPrefs.GetInt("LoadedLevel") == 8 && LevelControl.currentState == 1 && LevelControl.reverse){
				Pause.missionCompleting=true;
			}
		}

		// The done flag makes the clear or reload happen only once per fade.
		if(screenIsBlack && !done){
			done=true;
			if(PlayerPrefs.GetInt("LoadedLevel") < 6 && PlayerPrefs.GetInt("LoadedLevel") > 0){
				levelCTRL.LevelClear();
			}else{
				// Worked paths. Level 6 goes 1→2→3, then 4 clears the level. Level 8 goes 1→2→3;
				// at 4 it turns to state 2 in reverse and reloads, then 2→1, then 0 clears. Level
				// 7 starts at 2 in reverse, goes to 1, then 0 clears.
				if(!LevelControl.reverse){
					LevelControl.currentState++;
					if(LevelControl.currentState > 3){
						if(PlayerPrefs.GetInt("LoadedLevel") != 6){
							LevelControl.currentState = 2;
							LevelControl.reverse=true;
							Application.LoadLevel(Application.loadedLevel);
						}else{
							levelCTRL.LevelClear();
						}
					}else{
						Application.LoadLevel(Application.loadedLevel);
					}
				}else{
					LevelControl.currentState--;
					if(LevelControl.currentState < 1){
					    levelCTRL.LevelClear();

					}else{

						Application.LoadLevel(Application.loadedLevel);
					}
				}
			}
		}
	}

	public Transform GetHeliPosition(){
		return heliPosition;
	}

	/// <summary>
	/// Levels 1, 5, 6 and 7 have their own slots 0–3. Any other level uses slot 4 going forward and
	/// slot 5 in reverse.
	/// </summary>
	public Transform GetDummyTruckPosition(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 1){
			return dummyTruckPosition[0];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 5){
			return dummyTruckPosition[1];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6 ){
			return dummyTruckPosition[2];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 7 ){
			return dummyTruckPosition[3];
		}else if(!LevelControl.reverse){
			return dummyTruckPosition[4];
		}
		return dummyTruckPosition[5];
	}

	public Transform GetTruckPosition(){
		// Forward runs read from the truckPoint array and reverse runs from truckPosition; both
		// use slot 2 as the fallback.
		if(!LevelControl.reverse){
			if(PlayerPrefs.GetInt("LoadedLevel") == 2){
				return truckPoint[0];
			}else if(PlayerPrefs.GetInt("LoadedLevel") == 6){
				return truckPoint[1];
			}else{
				return truckPoint[2];
			}
		}else{
			if(PlayerPrefs.GetInt("LoadedLevel") == 4){
				return truckPosition[0];
			}else if(PlayerPrefs.GetInt("LoadedLevel") == 7){
				return truckPosition[1];
			}
			return truckPosition[2];
		}
	}

	public Transform GetTruckPoint(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 1 || PlayerPrefs.GetInt("LoadedLevel") == 4){
			return truckPoint[0];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 5){
			// This lowers the shared scene transform itself by 2 units on y and returns that same
			// object, so each call moves it again.
			Transform tr=dummyTruckPosition[0];
			tr.position-=new Vector3(0,2,0);
			return tr;
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6){
			return truckPoint[1];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 7){
			if(LevelControl.currentState == 2){
				return truckPoint[1];
			}else{
				Transform tr=dummyTruckPosition[2];
				tr.position-=new Vector3(0,2,0);
				return tr;
			}
		}else if(!LevelControl.reverse){
			return truckPoint[2];
		}else{
			if(LevelControl.currentState == 2){
				return truckPoint[2];
			}else{
				Transform tr=dummyTruckPosition[4];
				tr.position-=new Vector3(0,2,0);
				return tr;
			}
		}
	}

	public Transform GetExcavPoint(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 2 || PlayerPrefs.GetInt("LoadedLevel") == 3){
			return excavPoint[0];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6){
			return excavPoint[1];
		}
		return excavPoint[2];
	}

	public Transform GetRoadSnowPosition(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 2 || PlayerPrefs.GetInt("LoadedLevel") == 3){
			return roadSnowPosition[0];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6){
			return roadSnowPosition[1];
		}	
		return roadSnowPosition[2];
	}

	public Transform GetDummyTruckTrailerPosition(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 3){
			return dummyTruckTrailer[0];
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6){
			return dummyTruckTrailer[1];
		}	
		return dummyTruckTrailer[2];
	}

	public Transform GetDummyTrailerPosition(){
		if(PlayerPrefs.GetInt("LoadedLevel") == 2 || PlayerPrefs.GetInt("LoadedLevel") == 4){
			return dummyTrailerPosition[0];	
		}else if(PlayerPrefs.GetInt("LoadedLevel") == 6 || PlayerPrefs.GetInt("LoadedLevel") == 7) {
			return dummyTrailerPosition[1];	
		}
		return dummyTrailerPosition[2];	
	}

    /// <summary>
    /// Draws the black texture over the whole screen with alpha val, and hides it while Pause.p is
    /// set.
    /// </summary>
    void OnGUI()
    {
        if (blackout && !Pause.p) {
            GUI.color = new Color(1.0f, 1.0f, 1.0f, val);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackT);
        }
    }
}
