/*
 * ScriptableObject asset that keeps a list of emplacement records matched by their index field.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponEmplacementDataScript : ScriptableObject {
	public Vector3 pos;
	public List<WeaponEmplacementData> weaponData;

	[System.Serializable]
	public class WeaponEmplacementData {
		public int index;
		public List<Vector3> points;
		public List<float> time;
		public List<bool> isMarked;

		public Vector3 relativePos_rHand;
		public Vector3 relativeRot_rHand;

		public WeaponEmplacementData Clone () {
			// A shallow copy: the points, time and isMarked lists are shared with the original.
			return (WeaponEmplacementData)this.MemberwiseClone ();
		}
	}

	public void Add (WeaponEmplacementData data) {
		// Add does not check for duplicates, and Get and UpdateData act only on the first record
		// with a matching index.
		weaponData.Add (data);
	}

	public void UpdateData (WeaponEmplacementData data) {
		for (int i=0; i<weaponData.Count; i++) {
			if (weaponData[i].index == data.index) {
				weaponData[i] = data;
				return;
			}
		}

		// No record had this index, so the data is appended instead of replacing one.
		Add (data);
	}

	public WeaponEmplacementData Get (int index) {
		for (int i=0; i<weaponData.Count; i++) {
			if (weaponData[i].index == index) {
				return weaponData[i];
			}
		}

		// A null result means that no record has this index.
		return null;
	}
}
