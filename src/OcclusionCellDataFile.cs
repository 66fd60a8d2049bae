/*
 * Serializable cell record keeping only the cell number and visible object IDs.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OcclusionCellDataFile {
	public int NO = -1;
	public List<int> visibleObjListID = new List<int>();
}
