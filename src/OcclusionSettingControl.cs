using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's occlusion settings: the grid of cells (from its lowest corner, its size, the cell's
/// edge), and the material groups, each with its full merged mesh and a merged mesh per section,
/// merged from the section's meshes when the scene starts.
/// </summary>
public class OcclusionSettingControl : MonoBehaviour
{
    public static OcclusionSettingControl Instance;

    public Vector3 areaPos;
    public Vector3 areaScale;
    public float cellSize = 1f;
    public SceneData sceneData;

    public int CellsX { get { return Mathf.CeilToInt(areaScale.x / cellSize); } }
    public int CellsY { get { return Mathf.CeilToInt(areaScale.y / cellSize); } }
    public int CellsZ { get { return Mathf.CeilToInt(areaScale.z / cellSize); } }
    public int CellCount { get { return CellsX * CellsY * CellsZ; } }

    [System.Serializable]
    public class SceneData
    {
        public MaterialGroupList matGroupList;
    }

    [System.Serializable]
    public class MaterialGroupList
    {
        public List<MaterialGroup> groupList;
    }

    [System.Serializable]
    public class Section
    {
        public List<MeshFilter> meshFilters;
        public MeshRenderer combinedMeshRenderer;
    }

    [System.Serializable]
    public class MaterialGroup
    {
        public MeshRenderer combinedMeshRenederer;
        /// <summary>By section ID.</summary>
        public List<Section> sections;

        public List<MeshRenderer> GetCombinedMeshRenderersList()
        {
            return sections.ConvertAll(s => s.combinedMeshRenderer);
        }

        public MeshRenderer GetCombinedMeshRenderer(int sectionID)
        {
            return sections[sectionID].combinedMeshRenderer;
        }
    }

    /// <summary>
    /// Merges each section's meshes, and all of them into the group's mesh; with lightmap UVs on,
    /// each section's mesh takes its UV2 from the group's mesh, whose lightmap it samples.
    /// </summary>
    void Awake()
    {
        Instance = this;
        SimpleMeshCombineMaster master = GetComponent<SimpleMeshCombineMaster>();
        foreach (MaterialGroup grp in sceneData.matGroupList.groupList) {
            List<MeshFilter> all = new List<MeshFilter>();
            foreach (Section s in grp.sections) {
                MeshCombiner.Combine(s.meshFilters, s.combinedMeshRenderer.GetComponent<MeshFilter>());
                all.AddRange(s.meshFilters);
            }
            MeshCombiner.Combine(all, grp.combinedMeshRenederer.GetComponent<MeshFilter>());
            foreach (MeshFilter m in all)
                m.GetComponent<MeshRenderer>().enabled = false;
            if (master != null && master.generateLightmapUV) {
                foreach (Section s in grp.sections)
                    MeshCombiner.CopyUV2(s.combinedMeshRenderer.GetComponent<MeshFilter>().sharedMesh, grp.combinedMeshRenederer.GetComponent<MeshFilter>().sharedMesh);
            }
        }
    }
}
