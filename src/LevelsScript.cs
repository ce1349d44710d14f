/*
 * Places the fire and the landing point and sets the level time from arrays indexed by the saved
 * "CurrentLevel" name.
 */
using UnityEngine;

public class LevelsScript : MonoBehaviour {
    public Transform[] fireTransforms;
    public Transform[] landingPointTransforms;
    public Transform fire;
    public Transform landingPoint;
    public float[] levelTimes;

    private LevelTimer levelTimer;

    void Start() {
        for (int i = 1; i <= 10; i++)
        {
            // "Level_3" maps to index 2 in all three arrays. Names outside Level_1–Level_10 match
            // nothing.
            if (PlayerPrefs.GetString("CurrentLevel") == "Level_" + i.ToString())
            {
                fire.position = fireTransforms[i - 1].position;
                fire.rotation = fireTransforms[i - 1].rotation;
                landingPoint.position = landingPointTransforms[i - 1].position;
                landingPoint.rotation = landingPointTransforms[i - 1].rotation;
                levelTimer.timer = levelTimes[i - 1];
            }
        }

        // If no name matched or the matched time is not positive, the first level's time is used.
        if (levelTimer.timer <= 0)
        {
            levelTimer.timer = levelTimes[0];
        }
        // An empty level name falls back to the first transforms.
        if (PlayerPrefs.GetString("CurrentLevel") == string.Empty)
        {
            fire.position = fireTransforms[0].position;
            fire.rotation = fireTransforms[0].rotation;
            landingPoint.position = landingPointTransforms[0].position;
            landingPoint.rotation = landingPointTransforms[0].rotation;
        }
    }

    void Awake()
    {
        // Set in Awake so it exists before Start writes the timer.
        levelTimer = gameObject.GetComponent<LevelTimer>();
    }

    void Update()
    {
    }
}
