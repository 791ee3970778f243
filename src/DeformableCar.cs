using UnityEngine;

/// <summary>
/// A wreck whose mesh can be put back to the shape it had when it woke.
/// </summary>
public class DeformableCar : MonoBehaviour {

	private Vector3[] originalVertices;

	void Awake()
	{
		originalVertices = GetComponent<MeshFilter>().mesh.vertices;
	}

	public void ReformMesh()
	{
		GetComponent<MeshFilter>().mesh.vertices = originalVertices;
	}
}
