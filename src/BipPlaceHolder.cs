/*
 * Holds inspector-assigned references to a character model's skeleton, weapon and grenade
 * attachment points, triggers, LOD objects, renderers and materials, so other scripts can reach
 * them through one component. Its only behaviour is retagging the listed bones.
 */
using System.Collections.Generic;
using UnityEngine;

public class BipPlaceHolder : MonoBehaviour
{
    public GameObject hips;
    public Transform bip;
    public Transform[] bones;
    public Transform gunSubstitudeTransform;
    public Transform curGunTransform;
    public Transform grenadeSubstitudeTransform;
    public Transform leftHand;
    public Transform rightHand;
    public Transform hip;
    public Transform spine;
    public Transform spine1;
    public Transform spine2;
    public Transform head;
    public Transform grenadeLauncher;
    public GameObject grenade;
    public Transform aimPlaceHolder;
    public Transform flagPlaceholder;
    public TriggerController extTrigger1;
    public TriggerController extTrigger2;
    public List<GameObject> lodGroup;
    public SkinnedMeshRenderer[] renderers;
    public Material[] materials;
    public MeshRenderer controllRenderer;
    public Transform handleAdditive;
    public Transform handleTemp;
    // Use this for initialization
    void Start () {

    }
    /// <summary>
    /// Gives every transform in bones the tag "bonePlayer"; the tag must exist in the project's tag
    /// list and bones must be assigned before calling.
    /// </summary>
    public void SetPlayerBoneTag()
    {
        for (int i = 0; i < bones.Length; i++)
        {
            bones[i].tag = "bonePlayer";
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
}
