using UnityEngine;

public class WeaponOriginalPrefab : MonoBehaviour {
	public MeshRenderer[] renderes;
	public TransformTRS armoryTransformTRS;

	public Type type;

	/// <summary>
	/// Short and Long set apart the two kinds of weapon prefab.
	/// </summary>
	public enum Type {
		Short, Long
	}

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
}
