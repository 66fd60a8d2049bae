/*
 * Plain data for one bullet hit: point, direction, distance, force and damage.
 */
using UnityEngine;

public class BulletHitData {
	public Vector3 hitPoint = Vector3.zero;
	public Vector3 direction = Vector3.zero;
	public float distance;
	public float hitForce;
	public float damage;
}
