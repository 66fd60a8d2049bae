using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The occlusion grid's lookups: the cell holding a point, a sorted list's element.
/// </summary>
public static class OcclusionUtility
{
    /// <summary>
    /// Cells are numbered x first, then y, then z; a point outside the grid gives -1.
    /// </summary>
    public static int GetCellNO(Vector3 point, OcclusionSettingControl settings)
    {
        Vector3 local = point - settings.areaPos;
        int x = Mathf.FloorToInt(local.x / settings.cellSize), y = Mathf.FloorToInt(local.y / settings.cellSize), z = Mathf.FloorToInt(local.z / settings.cellSize);
        if (x < 0 || y < 0 || z < 0 || x >= settings.CellsX || y >= settings.CellsY || z >= settings.CellsZ)
            return -1;
        return x + settings.CellsX * (y + settings.CellsY * z);
    }

    /// <summary>The centre of a cell of the grid.</summary>
    public static Vector3 GetCellCenter(int cellNO, OcclusionSettingControl settings)
    {
        int x = cellNO % settings.CellsX, y = cellNO / settings.CellsX % settings.CellsY, z = cellNO / (settings.CellsX * settings.CellsY);
        return settings.areaPos + new Vector3(x + 0.5f, y + 0.5f, z + 0.5f) * settings.cellSize;
    }

    /// <summary>Binary search of a list sorted by comparer: the element equal to key, or null.</summary>
    public static T FindElement<T>(T key, List<T> sortedList, MeshCombiner.ComparatorT<T> comparer) where T : class
    {
        int index = MeshCombiner.FindElement(key, sortedList, comparer);
        return index == -1 ? null : sortedList[index];
    }
}
