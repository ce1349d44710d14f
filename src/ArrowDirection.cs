/*
 * Keeps an arrow above and behind the player and gradually turns it to point at a target; Start
 * resets two stored counters and sets the turn speed to 3.
 */
using UnityEngine;

public class ArrowDirection : MonoBehaviour
{

    public Transform target;
    public float rotationSpeed;
    private bool length_bool;
	public GameObject player;

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("camera_forward", 0);
        PlayerPrefs.SetInt("Counter_arrow", 0);
        rotationSpeed = 3.0f;
        length_bool = true;
    }

    // Update is called once per frame
    void Update()
    {
		transform.position = new Vector3(player.transform.position.x, player.transform.position.y+4, player.transform.position.z - 3);
	
        // Each frame turns a fraction rotationSpeed × deltaTime of the way toward the target, e.g.
        // 3 × 0.02 s = 6%, so the turn eases out.
        transform.rotation = Quaternion.Slerp
            (transform.rotation,
                Quaternion.LookRotation(target.position - transform.position),
                rotationSpeed * Time.deltaTime);
    }
}
