/*
 * Holds data for one reload tuning point; its Unity callbacks are empty, so the component only
 * carries fields.
 */
using UnityEngine;

public class ReloadTuningPoint : MonoBehaviour {
	public int index;

	[HideInInspector]
	public float time;

	/// <summary>
	/// The static curve and the forwardS and backwardS counts are shared by every instance, unlike
	/// the per-instance fields.
	/// </summary>
	public static AnimationCurve curve;
	public AnimationCurve selectionCurve;

	public static int forwardS;
	public static int backwardS;
	public int forwardSelection;
	public int backwardSelection;

	public bool isMarked = false;
	[HideInInspector]
	public Vector3 prevPos;

	public Gun weapon;

	[HideInInspector]
	public float coeff;

	void Awake () {
	}

	void Start () {
	}

	void Update () {
	}

	void LateUpdate () {
	}
}
