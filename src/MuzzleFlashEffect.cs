/*
 * Pairs a MuzzleFlashType value with a prefab GameObject in one serializable entry.
 */
using UnityEngine;

[System.Serializable]
public class MuzzleFlashEffect
{
	public MuzzleFlashType type;
	public GameObject prefab;
}
