/*
 * Holds one cell's number, the IDs and objects visible from it, and its neighbouring cells.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OcclusionCellData {
	public int NO = -1;
	public List<int> visibleObjListID = new List<int>();
	public List<OcclusionObject> visibleObjList = new List<OcclusionObject> ();
	public List<int> neighboorCells = new List<int>();
}
