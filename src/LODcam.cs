using UnityEngine;

/// <summary>
/// Pushes per-layer cull distances to the main camera every frame; a zero entry uses the far clip
/// plane.
/// </summary>
public class LODcam : MonoBehaviour {

public float[] lodDistances = new float[32];

// Use this for initialization
void Start () {
}

	// Update is called once per frame
	void Update () {
		Camera.main.layerCullDistances = lodDistances;

	}
}
