/*
 * Fills in a loading screen's mission title, time limit and objective text from the "LoadedLevel"
 * preference, then loads the next scene. Start is a coroutine: it writes the texts, waits six
 * seconds and then asynchronously loads the scene at the next build index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HTE_LoadingScreen : MonoBehaviour {

	public GameObject missionText;
	public Text missionObjectives, timeLimit;
	
	// Use this for initialization
	IEnumerator Start () {
	
		// For example, a stored value of 3 shows "Mission 3". A missing key reads as 0.
		missionText.GetComponent<Text>().text = "Mission "+PlayerPrefs.GetInt("LoadedLevel").ToString();
	
		// Levels 1 to 8 have texts. For any other value, the time limit and objective labels keep
		// whatever text they already had.
		switch(PlayerPrefs.GetInt("LoadedLevel"))
		{
		case 1:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "1) Use the Magnet button of Helicopter to Open/Close the Helicopter Magnet. This Magnet can be used to Pick up Heavy Metallic Objects.\n2) To pick up an object with Heli's magnet, Hover over it with slow speed and get closer until it is attached.\n3) Once you've picked up a metallic object using Heli's Magnet, You can release it only in the destination Zone.";
			break;
			
		case 2:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "1) The Truck has an Excavator loaded onto it. Take it and park the truck inside the destination zone to clear the road.";
			break;
			
		case 3:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "1) Insert the Excavator's bucket into the snow and press and hold the scoop-up button to scoop it up.\n2) To Scoop it down you must release it onto the trailer.";
			break;
			
		case 4:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "1) Getting back to the shipping container requires parking the Truck in destination zone located inside the container.";
			break;
			
		case 5:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "1) To Land the Helicopter Safely, try to land with very slow speed.\n2) If the speed is not slow it will damage your Heli and thus resulting in an unsuccessful landing.\n3) In case of unsuccessful landing, move up and away from the ground and try again with slow speed.";
			break;
			
		case 6:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "This Mission Has three objectives:\n1) Pick up the container using Heli's Magnet and release it in destination zone.\n2) Take the Truck to its destination.\n3) Clear the Road.";
			break;
			
		case 7:
			timeLimit.text = "Time Limit: 480";
			missionObjectives.text = "This Mission Has two objectives:\n1) Take the truck back inside the container.\n2) Take the container back to its position and Land safely.";
			break;
			
		case 8:
			// Only mission 8 has a 600 time limit; the others use 480.
			timeLimit.text = "Time Limit: 600";

			missionObjectives.text = "This Mission Has five objectives:\n1) Pick up the container using Heli's Magnet and release it in destination zone.\n2) Take the Truck to its destination.\n3) Clear the Road.\n4) Take the truck back inside the container.\n5) Take the container back to its position and Land safely.";
			break;
		}
		
		// The wait runs on scaled time, so it only finishes if timeScale is not 0 when this scene
		// starts.
		yield return new WaitForSeconds(6);
		
		// Loads the scene that comes right after this loading screen in build order.
		Application.LoadLevelAsync(Application.loadedLevel+1);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
