/*
 * Lets a helicopter magnet pick up a frozen truck, carry it as a child and drop it on a target
 * trigger. Attaching needs an open magnet and a helicopter speed between -5 and 10. While carried,
 * a downward ray tells the helicopter it is near something below. Touching the target detaches the
 * truck, frees its position and either marks the level reached or, when LevelControl.reverse is
 * set, activates the landing point.
 */
using UnityEngine;

public class DummyTruckScript : MonoBehaviour {
	
	public Transform raycastPoint;
	RaycastHit hit;
	public BoxCollider boxCollider;
	public GameObject truckPoint;
	public GameObject heliLandingPoint;
	private HeliController script;
	public AudioClip attachFX;
	public GameObject arrow;
	
	private bool attached;
	
	HeliController heli;
	
	bl_MiniMapItem Icon;
	
	// Use this for initialization
	void Start () {
		attached = false;
		// Fully frozen until picked up, so it cannot be pushed before it is attached.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation| RigidbodyConstraints.FreezePositionX| RigidbodyConstraints.FreezePositionY| RigidbodyConstraints.FreezePositionZ;
		boxCollider = GetComponent<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
		

		if(transform.parent != null){
		// Only while parented: anything within 5 units below, other than the truck itself or a
		// Target, sets downLimit on the carrying helicopter.
		if(Physics.Raycast(raycastPoint.position, -transform.up , out hit , 5) && hit.transform.name != transform.name && hit.collider.tag != "Target"){
			heli.downLimit = true;
		}
		}
	}
	
	
	private void OnTriggerStay(Collider other){
		if(other.tag == "Magnet"  && other.transform.root.GetComponent<HeliController>()){
			Debug.Log("AttacH");
			// attached makes this run once, and IgnoreCollision keeps the magnet's collider from
			// colliding with the truck it now holds.
			if(other.transform.root.GetComponent<HeliController>().currentSpeed <= 10 && other.transform.root.GetComponent<HeliController>().currentSpeed >= -5 && !attached && other.transform.root.GetComponent<HeliController>().magnetOpened){
				audio.volume = 5;
				audio.PlayOneShot(attachFX);
				gameObject.tag = "Cube";
				Physics.IgnoreCollision(transform.collider , other.collider);
				attached = true;
				other.transform.root.GetComponent<HeliController>().attached = true;
				heli = other.transform.root.GetComponent<HeliController>();
				transform.position = other.transform.root.FindChild("DummyTruckPos").position;
				transform.parent = other.transform.root;
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x , transform.localEulerAngles.y, 0);
				truckPoint.SetActive(true);
				Icon = GetComponent<bl_MiniMapItem>();
				// Swaps the minimap marker from the truck to the drop point.
				Icon.DestroyItem(true);
				truckPoint.GetComponent<bl_MiniMapItem>().enabled = true;
			}
		}
		
		if(other.tag == "Target" && attached){
			heli.attached = false;
			transform.parent = null;
			rigidbody.constraints = RigidbodyConstraints.None;
			// Position is freed so the truck can fall, while rotation stays frozen.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
			other.gameObject.SetActive(false);
			if(!LevelControl.reverse){
				LevelScript.reached = true;
			}
			else{
				heliLandingPoint.SetActive(true);
				Icon = truckPoint.GetComponent<bl_MiniMapItem>();
				Icon.DestroyItem(true);
				heliLandingPoint.GetComponent<bl_MiniMapItem>().enabled = true;
			}
		}
	}
	
	void OnCollisionEnter(Collision other){
		// On the first contact with anything but Player, position is frozen again, so the dropped
		// truck stays where it lands.
		if(rigidbody.constraints != (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ
			| RigidbodyConstraints.FreezePosition) && other.collider.tag != "Player"){
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ
			| RigidbodyConstraints.FreezePosition;
		}
	}
}
