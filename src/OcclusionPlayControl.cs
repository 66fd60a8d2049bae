/*
 * Switches which combined mesh renderers are drawn as a point moves between occlusion cells.
 * UpdateAtPoint maps the point to a cell number and finds that cell's section in the ID-sorted
 * cellsList. When the section changes, it turns off each material group's per-section renderers,
 * then enables either the renderer for the new section or, outside any section, the group's whole
 * combined renderer. The previous cell and section are stored so unchanged positions cost nothing.
 * At Start, per-section renderers take their lightmap settings from the group renderer.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OcclusionPlayerData : ScriptableObject
{
    [System.Serializable]
    public class CellInfo {
        public int ID = -1;
        public int sectionID; // Cell Belongs To Section ID
    }
    /// <summary>
    /// Must be sorted by ID ascending, because lookups binary-search it with Comparator.
    /// </summary>
    public List<CellInfo> cellsList;

}

#region OcclusionPlayControl
public class OcclusionPlayControl : MonoBehaviour
{
    public static OcclusionPlayControl Instance;
    public OcclusionPlayerData occlusionData;

    private Vector3 _prevPoint = new Vector3(0.0f, -10000.0f, 0.0f);
    /// <summary>
    /// Starting at -1 makes the first valid cell always trigger a lookup.
    /// </summary>
    private int _prevPointNo = -1;
    private int _prevSectionID = -1;

    static public int Comparator(OcclusionPlayerData.CellInfo a, OcclusionPlayerData.CellInfo b) {

        if (a.ID > b.ID)
            return 1;
        if (a.ID < b.ID)
            return -1;
        return 0;
    }

    public void Awake()
    {
        // Holds whichever instance woke most recently.
        Instance = this;
    }

    public void UpdateAtPoint(Vector3 point)
    {
        int currCellNo = OcclusionUtility.GetCellNO(point, OcclusionSettingControl.Instance);
        int currSectionID = -1; // invalid	

        // A cell number of -1 leaves the section at -1, which leads to the all-sections-off branch
        // below.
        if (currCellNo != -1)
        {
		
            if (currCellNo != _prevPointNo)
            {

                OcclusionPlayerData.CellInfo searchCellNO = new OcclusionPlayerData.CellInfo();
                searchCellNO.ID = currCellNo;
                OcclusionPlayerData.CellInfo value = OcclusionUtility.FindElement<OcclusionPlayerData.CellInfo>(searchCellNO, occlusionData.cellsList, Comparator);
                // A null result also leaves the section at -1.
                if (value != null) {
                    if (value.ID == currCellNo)
                        currSectionID = value.sectionID;
                    else
                        currSectionID = -1;
                }
            }
            else
            {
                // Same cell as the previous call: returns early, leaving all state untouched.
                return;
            }
        }

        if (currSectionID != -1)
        {
            // inside
            if (currSectionID != _prevSectionID)
            {
                OcclusionSettingControl.MaterialGroupList matGrpList = OcclusionSettingControl.Instance.sceneData.matGroupList;
                foreach (OcclusionSettingControl.MaterialGroup grp in matGrpList.groupList)
                {
                    List<MeshRenderer> combinedMeshRenderers = grp.GetCombinedMeshRenderersList();

                    foreach(MeshRenderer r in combinedMeshRenderers){
                        r.enabled = false;
                    }

                    MeshRenderer currentMeshRenderer = grp.GetCombinedMeshRenderer(currSectionID);
                    currentMeshRenderer.enabled = true;
                    // The full combined renderer is hidden while a single section's renderer
                    // stands in for it.
                    grp.combinedMeshRenederer.enabled = false;
                }
            }
        }
        else
        { // Making all OFF
            // The first call outside every section compares -1 with the initial -1 and so changes
            // nothing.
            if (currSectionID != _prevSectionID)
            {
                OcclusionSettingControl.MaterialGroupList matGrpList = OcclusionSettingControl.Instance.sceneData.matGroupList;
                foreach (OcclusionSettingControl.MaterialGroup grp in matGrpList.groupList)
                {
                    List<MeshRenderer> combinedMeshRenderers = grp.GetCombinedMeshRenderersList();
                    
                    foreach(MeshRenderer r in combinedMeshRenderers){
                        r.enabled = false;
                    }
                    
                    MeshRenderer currentMeshRenderer = grp.combinedMeshRenederer;
                    currentMeshRenderer.enabled = true;
                }
            }
        }



        // Saved on every path that gets this far, so the next call compares against this point's
        // cell and section.
        _prevSectionID = currSectionID;
        _prevPoint = point;
        _prevPointNo = currCellNo;
    }

    // Copy lightmap index and lightmap scale offset from origin meshrenderer to combined meshrenderers
    public void InitCombionedRenderers() {
        // Afterwards, every per-section renderer in a group uses the same lightmap atlas and
        // region as that group's combined renderer.
        List<OcclusionSettingControl.MaterialGroup> matGroup = OcclusionSettingControl.Instance.sceneData.matGroupList.groupList;
        foreach (OcclusionSettingControl.MaterialGroup group in matGroup) {
            List<MeshRenderer> combinedMeshRenderers = group.GetCombinedMeshRenderersList();
            foreach (MeshRenderer combinedMR in combinedMeshRenderers) {
                combinedMR.lightmapIndex = group.combinedMeshRenederer.lightmapIndex;
                combinedMR.lightmapScaleOffset = group.combinedMeshRenederer.lightmapScaleOffset;
            }
        }
    }

    void Start()
    {
        InitCombionedRenderers();
    }

    void Update()
    {
    }

}
#endregion
