/*
 * Runs a timed hunting level. While Gun.allowShoot is true, it spawns a random deer prefab every
 * instantiationGapTime seconds and counts levelTime down. The countdown stops while GamePlayScript
 * reports pause, level clear or game over. At zero it sets the game-over flag, and OnGUI shows the
 * whole seconds left during play. Each deer is given the shared paths, shot-text points, canvas
 * and shot settings before being set running.
 */
using UnityEngine;

public class LevelControlScript : MonoBehaviour 
{
	public GameObject[] deer;//yeah it is deer
	public Transform[] deerSpawnPoint;
	public Transform[] walkPoints;
	public Transform[] runPointsLeft;
	public Transform[] runPointsRight;
	public Transform[] shotTextPoints;
	public GameObject canvas;
	public bool headShots = true;
	public bool bodyShots = true;
	public float levelTime;
	float timer;
	public float instantiationGapTime = 4.0f;
	public GUIStyle timerStyle;

	// Use this for initialization
	void Start () 
	{
		// Integer math on Screen.width: 1920 gives 57600 / 1000 = 57 px.
		timerStyle.fontSize = Screen.width * 30 / 1000;
		// Starting full makes the first deer spawn on the first frame shooting is allowed.
		timer = instantiationGapTime;
	}
	void SpawnDeer()
	{
		// Integer Random.Range excludes its max, so k is 0 or 1, and deerSpawnPoint needs at least
		// two entries.
		int k = Random.Range(0,2);//0-right,1-left
		Transform spawnPoint = deerSpawnPoint[k];
		// Instantiate the deer clone deer in the scene that was chosen.
		GameObject deerClone = (GameObject)Instantiate(deer[Random.Range(0,deer.Length)], spawnPoint.position, spawnPoint.rotation);
		deerClone.GetComponent<AnimalBehavior>().walkPoints = this.walkPoints;
		if(k == 0)//right
		{
			// GetComponentsInChildren includes the chosen group's own Transform along with its
			// children's.
			deerClone.GetComponent<AnimalBehavior>().runningPoints = runPointsRight[Random.Range(0,runPointsRight.Length)].GetComponentsInChildren<Transform>();
		}
		else//left
		{
			deerClone.GetComponent<AnimalBehavior>().runningPoints = runPointsLeft[Random.Range(0,runPointsLeft.Length)].GetComponentsInChildren<Transform>();
		}
		deerClone.GetComponent<AnimalBehavior>().headShot = headShots;
		deerClone.GetComponent<AnimalBehavior>().bodyShot = bodyShots;
		deerClone.GetComponent<AnimalBehavior>().shotTextPoints = this.shotTextPoints;
		deerClone.GetComponent<AnimalBehavior>().canvas = this.canvas;
		// Called only after every field above has been set on the clone.
		deerClone.GetComponent<AnimalBehavior>().DirectRunState();
	}
	// Update is called once per frame
	void Update () 
	{
		if(Gun.allowShoot)
		{
			// Spawning depends only on allowShoot, so it goes on during pause and after game over.
			timer += Time.deltaTime;
			if(timer >= instantiationGapTime)
			{
				timer = 0;
				SpawnDeer();
			}
		}
		if(Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver)
		{
			levelTime -= Time.deltaTime;
		}
		if(levelTime <= 0)
		{
			levelTime = 0;
			if(!GamePlayScript.gameOver)
			{
				GamePlayScript.gameOver = true;
			}
		}
	}
	void OnGUI()
	{
		if(Gun.allowShoot && !GamePlayScript.pause && !GamePlayScript.levelClear && !GamePlayScript.gameOver)
		{
			GUI.Label(new Rect(Screen.width * 0.49f,
			                   Screen.height * 0.09f,
			                   Screen.width * 0.3f,
			                   Screen.height * 0.1f),
			          string.Empty + Mathf.FloorToInt(levelTime),
			          timerStyle
			         );
		}
	}
}
