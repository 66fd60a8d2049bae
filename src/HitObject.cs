/*
 * Marks a collider's object with the hit category that GunHit switches on.
 */
using UnityEngine;

public class HitObject : MonoBehaviour {
	public Type type = Type.PLAYER;

	public enum Type {
		PLAYER,
		ZOMBIE,
		OTHER
	};
}
