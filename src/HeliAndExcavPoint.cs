/*
 * Serves as a goal trigger. When a Player-tagged collider stays inside it, and that object is
 * either a stopped helicopter (start false) or a vehicle whose currentSpeed is 0, it sets the
 * static LevelScript.reached and deactivates itself.
 */
using UnityEngine;

public class HeliAndExcavPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider other)
	{
        if (other.tag == "Player")
        {
            if (other.gameObject.GetComponent<HeliController>())
            {
                if (other.gameObject.GetComponent<HeliController>().start == false)
                {
                    LevelScript.reached = true;
                    this.gameObject.SetActive(false);
                }
            }

            if (other.gameObject.GetComponent<CanControlScript>())
            {
                // Uses an exact comparison, so the vehicle must be fully stopped inside the
                // trigger.
                if (other.gameObject.GetComponent<CanControlScript>().currentSpeed == 0)
                {
                    LevelScript.reached = true;
                    this.gameObject.SetActive(false);
                }
            }
        }
    }
}
