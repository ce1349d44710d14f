/*
 * Once at start, gives every rigidbody on this object and its children the same startingVelocity.
 */
using UnityEngine;

public class RagdollForce : MonoBehaviour
{
 
    public Vector3 startingVelocity = Vector3.zero;
     
    void Start ()
    {
        foreach( Rigidbody rb in gameObject.GetComponentsInChildren<Rigidbody>() )
        {
            rb.velocity = startingVelocity;
        }
    }
	void Update ()
	{
	}
}
