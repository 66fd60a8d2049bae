/*
 * Receives bullet hits on one bone of a character, stores the hit details and hands itself to the
 * owning PlayerController, which reads them.
 */
using UnityEngine;

public class BonesController : MonoBehaviour {

    public enum BoneType
    {
        HeadNeck,
        ArmChest,
        Stomach,
        Legs
    }
    public PlayerController parent;
    public int maxInjury;
    public int id;
    [HideInInspector]
    public Vector3 hitDir;
    [HideInInspector]
    public float hitForce;
    [HideInInspector]
    public int killerID;
    [HideInInspector]
    public float hp_damage;
    [HideInInspector]
    public float armor_damage;
    [HideInInspector]
    public float AP;
    [HideInInspector]
    public int weaponNo = -1;
    public int weaponSkinNO = -1;
    public BoneType boneType;

    /// <summary>
    /// Fields are filled before parent.OnInjure so the parent sees this hit's values; a later hit
    /// overwrites them.
    /// </summary>
    public void OnBulletHit(BulletHitData hit, int killerID, Vector3 dir, float force, float hp, float armor, float AP, int weaponNo, int weaponSkinNO)
    {
        this.hitForce = force;
        this.killerID = killerID;
        this.hitDir = dir;
        this.hp_damage = hp;
        this.armor_damage = armor;
        this.AP = AP;
        this.weaponNo = weaponNo;
        this.weaponSkinNO = weaponSkinNO;
        parent.OnInjure(this);
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
