/*
 * Holds baked occlusion cell data in a ScriptableObject and looks up cells by number through a
 * binary search over its cell list.
 */
using UnityEngine;
using System.Collections.Generic;

#region OcclusionBakedCellData

public class OcclusionBakedCellData : ScriptableObject {
    public string name;
    public Vector3 occlusionAreaPos;
    public Vector3 occlusionAreaScale;
    public List<OcclusionCellData> cellDataList;
}

#endregion

public class OcclusionDataControl : Singleton<OcclusionDataControl>
{
    public string destinationFolder;
    public OcclusionBakedCellData bakedDataContainer;


    public static T CreateDataContainer<T>(string path, string name) where T : ScriptableObject
    {
        T dataContainer = ScriptableObject.CreateInstance<T>();
        
        if(dataContainer != null)
            return dataContainer;
        
        return null;
    }
    
    public static void SaveAsset(UnityEngine.Object obj)
    {
    }


    void Awake()
    {
    }
    
    /// <summary>
    /// Orders cells by NO ascending; cellDataList must already be sorted this way for FindCell to
    /// work.
    /// </summary>
    public int Comparator(OcclusionCellData a, OcclusionCellData b)
    {
        if (a.NO > b.NO)
            return 1;
        if (a.NO < b.NO)
            return -1;
        return 0;
    }
    
    /// <summary>
    /// Builds a probe holding only the number, searches cellDataList, and returns the result only
    /// if its NO equals cellNO; otherwise it returns null.
    /// </summary>
    public OcclusionCellData FindCell(int cellNO)
    {
        OcclusionCellData searchCellNO = new OcclusionCellData();
        searchCellNO.NO = cellNO;
        OcclusionCellData value = OcclusionUtility.FindElement<OcclusionCellData>(searchCellNO, bakedDataContainer.cellDataList, Comparator);
        if (value != null) {
            if (value.NO == cellNO)
                return value;
        }
        return null;
        
    }

}
