using UnityEngine;

public class RotateCar : MonoBehaviour 
{
	
	
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(0,0.1f,0);
	
	}
}
