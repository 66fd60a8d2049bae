using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-map data: the character choices for each side and the map's internal and display names.
/// </summary>
public class MapInfo : MonoBehaviour {

	[System.Serializable]
	public class CharacterInfo
	{
		public GameObject prefab;
		public Material material;
		public Material materialAlpha;
	}

	public List<CharacterInfo> charactersListCT;

	public List<CharacterInfo> charactersListTR;

	/// <summary>
	/// This field hides the inherited Object.name, so it is separate from the GameObject's name.
	/// </summary>
	public string name;
	public string presentName;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
