/*
 * Rotates the mesh vertices 180 degrees about the local up axis once in Awake and recalculates
 * normals, turning the model round without changing its transform.
 */
using UnityEngine;

public class RotatePivot180 : MonoBehaviour {
	private Quaternion Rotation;

	void Awake () {
		Rotation = Quaternion.AngleAxis(180f, Vector3.up);

		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] verticies = mesh.vertices;
		for (int i=0; i < verticies.Length; i++) {
			verticies[i] = Rotation * verticies[i];
			mesh.vertices = verticies;
			mesh.RecalculateNormals();
		}

	}
}
