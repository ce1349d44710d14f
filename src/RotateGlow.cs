using UnityEngine;

public class RotateGlow : MonoBehaviour 
{
	Material mat;
	Vector2 rate,val;
	void Start () 
	{
		mat = renderer.material;
		rate = new Vector2(1,1);
		val = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		val+=rate*Time.deltaTime*0.1f;
		mat.SetTextureOffset("_MainTex", val);
	}
}
