/*
 * Places and switches on the objects for one of three stages of a level, reading every target
 * transform from the LevelScript on the same GameObject. ChangeState picks the stage from the
 * static currentState, which must be set before the call; values other than 1 to 3 do nothing.
 * Stage 1 sets up the helicopter, stage 2 the truck and trailer, and stage 3 the excavator; no
 * stage switches off objects from an earlier one. LevelClear passes mission completion to Pause.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour 
{
	public GameObject heli,heliCam,dummyTruck,truckPoint,truckParent,truckCam,dummyExcav,
					  truckSnow,excavPoint,roadSnow,excav,excavCam,heliLandingPoint,
					  dummyTruckTrailer,dummyTrailer,dummyTrailerSnow;
	public Transform truck,trailer;
	public static bool reverse;
	public static int currentState;
	public GameObject miniMap,miniMapHeli;
	Pause pause;
	LevelScript levelScript;

	void Start () 
	{	
	}
	void Awake () 
	{
		// Both components must be on this same GameObject; the GotoState methods use levelScript
		// without a null check.
		pause = gameObject.GetComponent<Pause>();
		levelScript = gameObject.GetComponent<LevelScript>();
	}
	
	void Update () 
	{
	}
	public void LevelClear()//also called by HeliController
	{
		pause.Missioncomplete();
	}
	//0-disabled,1-state1,2-state2,3-state3
	public void ChangeState()
	{
		switch(currentState)
		{
			case 1:	 GotoState1();
					break;
			case 2: GotoState2();
					break;
			case 3: GotoState3();
					break;
		}
	}
	//0-disabled,1-state1,2-state2
	public void GotoState1()
	{
		heli.transform.position=levelScript.GetHeliPosition().position;
		heli.transform.rotation=levelScript.GetHeliPosition().rotation;
		// The landing point takes the helicopter's start transform, so it sits exactly where the
		// helicopter begins.
		heliLandingPoint.transform.position=levelScript.GetHeliPosition().position;
		heliLandingPoint.transform.rotation=levelScript.GetHeliPosition().rotation;
		dummyTruck.transform.position=levelScript.GetDummyTruckPosition().position;
		dummyTruck.transform.rotation=levelScript.GetDummyTruckPosition().rotation;
		truckPoint.transform.position=levelScript.GetTruckPoint().position;
		truckPoint.transform.rotation=levelScript.GetTruckPoint().rotation;
		heli.SetActive(true);
		miniMapHeli.SetActive(true);
		heliCam.SetActive(true);
		dummyTruck.SetActive(true);
	}
	public void GotoState2()
	{
		// truckParent is moved first so truck and trailer come along; unparenting them afterwards
		// keeps those world positions while letting them move on their own.
		truckParent.transform.position=levelScript.GetTruckPosition().position;
		truckParent.transform.rotation=levelScript.GetTruckPosition().rotation;
		excavPoint.transform.position=levelScript.GetExcavPoint().position;
		excavPoint.transform.rotation=levelScript.GetExcavPoint().rotation;
		roadSnow.transform.position=levelScript.GetRoadSnowPosition().position;
		roadSnow.transform.rotation=levelScript.GetRoadSnowPosition().rotation;
		truckPoint.transform.position=levelScript.GetTruckPoint().position;
		truckPoint.transform.rotation=levelScript.GetTruckPoint().rotation;
		dummyTrailer.transform.position=levelScript.GetDummyTrailerPosition().position;
		dummyTrailer.transform.rotation=levelScript.GetDummyTrailerPosition().rotation;
		truckParent.SetActive(true);
		truckCam.SetActive(true);
		dummyExcav.SetActive(true);
		dummyTrailer.SetActive(true);
		truck.parent=null;
		trailer.parent=null;
		miniMap.SetActive(true);
		// reverse chooses which snow object and which minimap marker is shown: the excavation
		// point's marker normally, the trailer's when reversed.
		if(!reverse)
		{
			roadSnow.SetActive(true);
			excavPoint.SetActive(true);
			excavPoint.GetComponent<bl_MiniMapItem>().enabled = true;
			dummyTrailer.GetComponent<bl_MiniMapItem>().enabled = false;
		}
		else
		{
			truckSnow.SetActive(true);
			dummyTrailerSnow.SetActive(true);
			dummyTrailer.GetComponent<bl_MiniMapItem>().enabled = true;
			excavPoint.GetComponent<bl_MiniMapItem>().enabled = false;
		}
	}
	public void GotoState3()
	{
		excav.transform.position=levelScript.GetExcavPoint().position;
		excav.transform.rotation=levelScript.GetExcavPoint().rotation;
		roadSnow.transform.position=levelScript.GetRoadSnowPosition().position;
		roadSnow.transform.rotation=levelScript.GetRoadSnowPosition().rotation;
		dummyTruckTrailer.transform.position=levelScript.GetDummyTruckTrailerPosition().position;
		dummyTruckTrailer.transform.rotation=levelScript.GetDummyTruckTrailerPosition().rotation;
		excav.SetActive(true);
		excavCam.SetActive(true);
		roadSnow.SetActive(true);
		dummyTruckTrailer.SetActive(true);
	}
}
