/*
 * Turns a raycast hit into an impact response chosen by the collider's HitObject category;
 * colliders without a HitObject are ignored.
 */
using UnityEngine;

public class GunHit : MonoBehaviour {
	public GameObject otherObjectHitEffect;

	public void Hit (RaycastHit hit) {
		HitObject hitObj = hit.collider.gameObject.GetComponent<HitObject>();
		if (hitObj != null) {
			Process(hit.point, hit.normal, hitObj.type);
		}
	}

	protected void Process (Vector3 point, Vector3 normal, HitObject.Type type) {
		switch (type) {
		case HitObject.Type.PLAYER:
			break;
		case HitObject.Type.ZOMBIE:
			break;
		case HitObject.Type.OTHER:
			// Only OTHER hits spawn an effect, turned so that its forward axis points along the
			// surface normal.
			Quaternion rot = Quaternion.LookRotation (normal);
			Object.Instantiate (otherObjectHitEffect, point, rot);
			break;
		}
	}
}
