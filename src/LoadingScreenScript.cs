/*
 * Loading scene that may first recommend a gun, then shows the saved mission objective and loads
 * the next scene index after 3 seconds.
 */
using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {
    public GUIStyle missionObjective;
    public GUIStyle button;
    public GameObject loadingText;
    public GameObject[] guns;


    private bool load;
    private bool loadStarted;
    private bool startTimer;
    private int gunIndex;
    private float timer;

    void Start(){
		// Restores normal time so the scaled deltaTime used by the 3-second wait keeps advancing.
		Time.timeScale=1;
        button.fontSize = Screen.width * 20 / 1000;
        gunIndex = 0;
        timer = 0;
        load = false;
        loadStarted = false;
        startTimer = false;
        if (Application.loadedLevel == 1)
        {
            // Scene index 1 clears the saved objective text.
            PlayerPrefs.SetString("MissionObjective", string.Empty);
        }
        missionObjective.fontSize = Screen.width * 40 / 1000;
        // Scenes 9–15 accept gun 1 or 2 and otherwise recommend guns[1]. Scenes 17 and above
        // accept only gun 2 and otherwise recommend guns[2]. All other scenes load at once.
        if (Application.loadedLevel >= 9 && Application.loadedLevel <= 15)
        {
            if (PlayerPrefs.GetInt("Gun") == 1 || PlayerPrefs.GetInt("Gun") == 2)
            {
                load = true;
            }
            else
            {
                guns[1].SetActive(true);
                gunIndex = 1;
            }
        }
        else if (Application.loadedLevel >= 17)
        {
            if (PlayerPrefs.GetInt("Gun") == 2)
            {
                load = true;
            }
            else
            {
                guns[2].SetActive(true);
                gunIndex = 2;
            }
        }
        else
        {
            load = true;
        }

    }

    void Update() {
        // The first frame with load set hides every gun model, shows the loading text and starts
        // the wait.
        if (load && !loadStarted)
        {
            loadStarted = true;
            loadingText.SetActive(true);
            for (int i = 0; i < guns.Length; i++)
            {
                guns[i].SetActive(false);
            }
            startTimer = true;
        }
        if (startTimer) {
            timer += Time.deltaTime;
            if (timer >= 3) {
                startTimer = false;
                LoadNext();
            }
        }
    }

    void LoadNext() {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    void OnGUI() {
        if (!load)
        {
            GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.1f, Screen.width * 0.5f, Screen.height * 0.2f), "The Recommended Gun For this Hunt is", missionObjective);
            // CHOOSE saves the recommended index as the gun. CONTINUE only starts loading and
            // leaves the saved gun unchanged.
            if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.3f, Screen.height * 0.1f), "CHOOSE", button))
            {
                load = true;
                PlayerPrefs.SetInt("Gun", gunIndex);
            }
            else if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.875f, Screen.width * 0.3f, Screen.height * 0.1f), "CONTINUE WITH CURRENT GUN", button))
            {
                load = true;
            }
        }
        else
        {
            GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.575f, Screen.width * 0.5f, Screen.height * 0.2f), PlayerPrefs.GetString("MissionObjective"), missionObjective);
        }
    }
}
