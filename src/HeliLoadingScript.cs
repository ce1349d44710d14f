/*
 * Resets time scale to 1, then after three seconds loads the next scene by build index, exactly
 * once.
 */
using UnityEngine;

public class HeliLoadingScript : MonoBehaviour 
{

	float timer;
	bool loaded;

	void Start() 
	{
		Time.timeScale = 1;
		timer = 0;
		loaded = false;
	}
	
	void Update() 
	{
		if(!loaded)
			timer += Time.deltaTime;
		if(timer >= 3 && !loaded)
		{
			loaded = true;
			LoadNext();
		}
	}

	void LoadNext()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
	}
}
