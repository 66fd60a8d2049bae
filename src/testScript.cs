using UnityEngine;

public class testScript : MonoBehaviour {
	
	public testScript(){}
		
	void Start () {
	MeshFilter[] meshFilters = transform.GetComponentsInChildren<MeshFilter>();
	CombineInstance[] combine = new CombineInstance[meshFilters.Length];
	int i = 0;
	while (i < meshFilters.Length) {
		combine[i].mesh = meshFilters[i].sharedMesh;
		// Baking each child's world matrix, taken into this object's space, places the merged
		// geometry where the children stood.
		combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
		// Source children are hidden so only the combined mesh is drawn, avoiding double
		// rendering.
		meshFilters[i].gameObject.active = false;
		i++;
		print("combine");
	}
	transform.GetComponent<MeshFilter>().mesh = new Mesh();
	transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
	transform.gameObject.active = true;
}

void Update () {
	
}}
