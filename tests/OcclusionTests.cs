/*
 * Checks occlusion culling: which sections the match camera shows, baking the cell grid on the
 * Tools scene, merging meshes, the grid's bounds and copying lightmap UV2 between meshes. Shown
 * reads a renderer's enabled flag, so visibility means what the culling left switched on. Baked
 * data goes to occlusion.txt under the per-test data folder, which GameTest deletes afterwards.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class OcclusionTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns null for a missing name, so a missing object fails the test with an
    /// exception here.
    /// </summary>
    private static bool Shown(string name) { return GameObject.Find(name).GetComponent<MeshRenderer>().enabled; }

    [Fact]
    public void TheMatchCameraShowsOnlyTheMergedMeshOfItsSection()
    {
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
        Run("click CT");

        // From the CT spawn only the CT section's renderer is on; the other section and the full
        // merged mesh are off.
        Assert.True(Shown("sectionCT"));
        Assert.False(Shown("sectionTR"));
        Assert.False(Shown("combined"));
    }

    [Fact]
    public void TheBakePanelBakesTheGridWithItsProgressPausesAndContinuesFromTheFileReadBack()
    {
        Load("Tools");
        Run("type targetFPS 100000");
        Run("click buttonStartAnewGO");
        Run("click buttonPauseGO");
        // Paused partway, the label is neither 0 % nor 100 %.
        string paused = GameObject.Find("progressPrecent").GetComponent<UnityEngine.UI.Text>().text;
        Assert.NotEqual("100 %", paused);
        Assert.NotEqual("0 %", paused);

        Run("click buttonContinueAnewGO");
        RunUntil(() => OcclusionDataControl.Instance.bakedDataContainer != null);
        Assert.Equal("100 %", GameObject.Find("progressPrecent").GetComponent<UnityEngine.UI.Text>().text);
        // The file under dataPath has 16 lines, and cells 3 and 12 each see one object, 0 and 1.
        Assert.Equal(16, File.ReadAllLines(Path.Combine(dataPath, "occlusion.txt")).Length);
        Assert.Equal(new List<int> { 0 }, OcclusionDataControl.Instance.FindCell(3).visibleObjListID);
        Assert.Equal(new List<int> { 1 }, OcclusionDataControl.Instance.FindCell(12).visibleObjListID);

        // With the container cleared, the next continue reads the data back from the file and must
        // reach the same finished result.
        OcclusionDataControl.Instance.bakedDataContainer = null;
        Run("click buttonContinueAnewGO");
        RunUntil(() => OcclusionDataControl.Instance.bakedDataContainer != null);
        Assert.Equal("100 %", GameObject.Find("progressPrecent").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(16, File.ReadAllLines(Path.Combine(dataPath, "occlusion.txt")).Length);
    }

    [Fact]
    public void TheMeshMergeJoinsTheMeshesAndCarriesTheirUV2()
    {
        Load("Tools");

        Transform merge = GameObject.Find("testScript").transform;
        Mesh merged = merge.GetComponent<MeshFilter>().sharedMesh;
        // Vertex 6 of the merged mesh lies at (2.5, 0.5, 0) in world space; the source part is
        // gone after the merge.
        Assert.Equal(new Vector3(2.5f, 0.5f, 0f), merge.TransformPoint(merged.vertices[6]));
        Assert.Null(GameObject.Find("part1"));
        Mesh combined = GameObject.Find("combined").GetComponent<MeshFilter>().sharedMesh;
        // The combined mesh keeps its positions in its own space and carries each part's UV2
        // alongside.
        Assert.Equal(new Vector3(15.5f, 1.5f, 15f), combined.vertices[6]);
        Assert.Equal(new Vector2(1f, 0.5f), combined.uv2[6]);
        Assert.Equal(new Vector2(0.5f, 0.5f), combined.uv2[2]);
    }

    [Fact]
    public void TheFPSOverlayThePerformanceSceneTheMapScreenAndThePointerTestRun()
    {
        Load("Tools");
        Run("click buttonTest");
        // 200 frames give the overlay, the performance scene and the pointer test time to run.
        for (int i = 0; i < 200; i++) EngineLoop.Frame();

        // The counter's only label reads 20.0 ms per frame, which is 50 fps.
        Assert.Equal(new List<string> { "20.0 ms (50 fps)" }, GUI.LabelsOf(GameObject.Find("FPSCounter").GetComponent<FPSCounter>()));
        Assert.NotNull(GameObject.Find("cube5831"));
        Assert.Contains(log, l => l.StartsWith("[FPSGraph] performance breakdown"));
        Assert.Contains("[GA] screen Tools", log);
        Assert.StartsWith("down ", GameObject.Find("buttonTest/text").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void APointOutsideTheGridHasNoCellAndShowsTheFullMeshes()
    {
        Load("Tools");
        OcclusionSettingControl grid = OcclusionSettingControl.Instance;
        // Points beyond the grid on x or below it on y get cell -1.
        Assert.Equal(-1, OcclusionUtility.GetCellNO(new Vector3(20f, 1f, 0f), grid));
        Assert.Equal(-1, OcclusionUtility.GetCellNO(new Vector3(0f, -0.1f, 0f), grid));

        // Moves inside the grid first, then outside; at the outside point the full merged mesh
        // shows and the CT section does not.
        OcclusionPlayControl.Instance.UpdateAtPoint(new Vector3(0f, 1f, -5f));
        OcclusionPlayControl.Instance.UpdateAtPoint(new Vector3(30f, 1f, -5f));
        Assert.True(Shown("combined"));
        Assert.False(Shown("sectionCT"));
    }

    [Fact]
    public void UV2IsCopiedAcrossASplitVertex()
    {
        // The target's quad shares its diagonal; the lightmap's copy splits it along a seam.
        Mesh target = Host.OcclusionBuilder.Quad(0f);
        Mesh source = new Mesh();
        source.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
        source.normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
        source.uv2 = new[] { new Vector2(0f, 0f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0f), new Vector2(0.6f, 0f), new Vector2(0.6f, 0.5f), new Vector2(1f, 0.5f) };
        source.triangles = new[] { 0, 1, 2, 3, 4, 5 };

        // In source the diagonal corners (-0.5, -0.5) and (0.5, 0.5) carry UV2 (0, 0) and (0.5,
        // 0.5) in the first triangle but (0.6, 0) and (1, 0.5) in the second, so each needs a
        // second vertex; the log records those added values.
        MeshCombiner.CopyUV2(target, source);

        // Six vertices in all after the split.
        Assert.Equal(6, target.vertexCount);
        Assert.Contains("add US :(0.6, 0.0)", log);
        Assert.Contains("add US :(1.0, 0.5)", log);
        Assert.DoesNotContain("Triangle Not Found", log);
    }
}
