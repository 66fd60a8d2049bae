/*
 * Serializable weapon slot description with a category, type enums, controllers and counts.
 */
using System;
using UnityEngine;

[Serializable]
public class Weapon {
	public enum Type {
		Gun,
		Grenade
	}

	public Type type;

	public Gun.WeaponType weaponType;
	public Grenade.GrenadeType grenadeType;

	public int weaponNO = -1;
	public Gun gunController;

	[HideInInspector]
	public Grenade grenadeController;
	[HideInInspector]
	public int index = -1;
	public int quant = -1;

	public Weapon Clone () {
		// MemberwiseClone copies the fields shallowly, so the clone shares the same Gun and
		// Grenade references.
		return (Weapon)this.MemberwiseClone ();
	}
}
