/*
 * Serializable data holder with no methods: per-axis float arrays, a time array, marker flags,
 * position and rotation offsets, and a length.
 */
using UnityEngine;

[System.Serializable]
public class WeaponData_Serializable {
	[SerializeField]
	public float[] pointsX;
	public float[] pointsY;
	public float[] pointsZ;

	[SerializeField]
	public float[] time;

	public bool[] isMarkedPoint;

	public float dposX = 0.0f;
	public float dposY = 0.0f;
	public float dposZ = 0.0f;

	public float dRotX = 0.0f;
	public float dRotY = 0.0f;
	public float dRotZ = 0.0f;

	[SerializeField]
	public int length;
}
