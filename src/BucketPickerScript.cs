/*
 * Trigger logic for an excavator bucket: it takes one piece of road snow while ScoopUp is set and
 * dumps it on a trailer while ScoopDown is set, showing a fake load in between.
 */
using UnityEngine;

public class BucketPickerScript : MonoBehaviour
{

	public string desiredTag;
	public GameObject imaginarySnow;
	public ExcavatorOperationScript scoopScript;

	/// <summary>
	/// Cleared after each pickup or dump and on leaving snow or trailer; set again only while the
	/// control for the next action is off, so each action needs a fresh press.
	/// </summary>
	private bool allow; 
	private bool full;
	private GameObject snowObject;
    // Use this for initialization
    void Start()
    {
        allow = false;
        full = false;
        imaginarySnow.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

	void OnTriggerExit(Collider other)
	{
		if (other.collider.tag == "RoadSnow"||
			other.collider.tag == "DummyTrailer")
		{
			allow = false;
		}

	}

	void OnTriggerStay(Collider other)
	{
		if (other.collider.tag =="RoadSnow" && allow && !full && scoopScript.ScoopUp)
		{    
			Destroy(other.gameObject);
			imaginarySnow.SetActive(true);
			allow = false;
			full = true;
		}
		if (!scoopScript.ScoopUp && !full)
		{
			allow = true;
		}
		if (!scoopScript.ScoopDown && full)
		{ 
			allow = true;
		}
		if (other.collider.tag =="DummyTrailer" && allow && full && scoopScript.ScoopDown)
        {
			imaginarySnow.SetActive(false);
			allow = false;
			full = false;
			// Shows the trailer's Snow child and sets the static LevelScript.reached flag.
			other.transform.FindChild("Snow").GetComponent<MeshRenderer>().enabled = true;
            LevelScript.reached = true;
		}

	}
}
