/*
 * Inspector data for a character ragdoll: an ID, bone transforms wrapped in a serializable class
 * so they show in the inspector, target bones and LOD renderers.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterRagdollDefinition : MonoBehaviour {
    [System.Serializable]
	public class GeneralHierarchy
	{
		public List<Transform> bonesTransform;

		public GeneralHierarchy() {

		}


	}

	public int characterRagdollID;
	public GeneralHierarchy generalHierarcy;
	public List<GameObject> targetBones;
	public List<SkinnedMeshRenderer> LODRenderers;

	// Use this for initialization
	void Awake () {
		
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
