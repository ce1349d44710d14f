using UnityEngine;

public class Test : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	if(Input.GetKeyDown(KeyCode.S))
	{
		transform.parent = null;
	}
	if(Input.GetKeyDown(KeyCode.R))
	{
	   Application.LoadLevel(Application.loadedLevel);
	}
	}
}
