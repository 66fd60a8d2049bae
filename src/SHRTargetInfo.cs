using UnityEngine;

/// <summary>
/// Per-item data: height offset, speed and speed curve match the fields SHRTarget reads.
/// </summary>
public class SHRTargetInfo : MonoBehaviour {
    public float heightOffset;
    public int itemNO;
    public float weight;
    public float speed;
    public AnimationCurve speedCurve;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
