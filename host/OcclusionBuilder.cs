// The host's build of the occlusion and the tools, as their scenes hold them. A map (the match maps
// and Tools) has its occlusion grid (src/Data/OcclusionSettingControl.json: 4×1×4 cells of 10 units
// from (-20,0,-20)) split into two sections, CT's half (z < 0) and TR's; its one material group
// merges a crate of each half into the half's mesh and both into the group's (`combined`), and
// OcclusionPlayControl's data gives each cell its section; the map logs its screen (MapScreenLog).
// Tools adds a wall between the halves, the crates' colliders for the bake, the bake panel (its
// buttons and fields wired, the file `occlusion.txt`), the mesh merge test (testScript, off the origin, over two quads), and
// the debug screens: the FPS overlay, the FPS graph's performance scene and the pointer test
// button. Plain values; art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class OcclusionBuilder
    {
        public static GameObject[] Build(string scene)
        {
            List<GameObject> roots = new List<GameObject>();
            OcclusionSettingControl settings = null;
            OcclusionPlayControl play = null;
            foreach (GameObject root in EngineLoop.Roots()) {
                settings = settings ?? root.GetComponent<OcclusionSettingControl>();
                play = play ?? root.GetComponent<OcclusionPlayControl>();
            }
            OcclusionSettingControl.MaterialGroup group = new OcclusionSettingControl.MaterialGroup { sections = new List<OcclusionSettingControl.Section>() };
            group.combinedMeshRenederer = Renderer(settings.gameObject, "combined", null);
            foreach (string side in new[] { "CT", "TR" }) {
                OcclusionSettingControl.Section section = new OcclusionSettingControl.Section { meshFilters = new List<MeshFilter>() };
                section.combinedMeshRenderer = Renderer(settings.gameObject, "section" + side, null);
                GameObject crate = Renderer(settings.gameObject, "crate" + side, Quad(side == "CT" ? 0f : 0.5f)).gameObject;
                crate.transform.position = new Vector3(15f, 1f, side == "CT" ? -15f : 15f);
                crate.AddComponent<OcclusionObject>().ID = side == "CT" ? 0 : 1;
                if (scene == "Tools") crate.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
                section.meshFilters.Add(crate.GetComponent<MeshFilter>());
                group.sections.Add(section);
            }
            settings.sceneData.matGroupList.groupList.Add(group);
            play.occlusionData = ScriptableObject.CreateInstance<OcclusionPlayerData>();
            for (int cell = 0; cell < settings.CellCount; cell++)
                play.occlusionData.cellsList.Add(new OcclusionPlayerData.CellInfo { ID = cell, sectionID = cell / 8 });
            SceneBuilder.Root("MapScreenLog", roots).AddComponent<MapScreenLog>().mapName = scene;
            if (scene == "Tools") Tools(roots);
            return roots.ToArray();
        }

        private static void Tools(List<GameObject> roots)
        {
            SceneBuilder.Root("wall", roots).AddComponent<BoxCollider>().size = new Vector3(40f, 10f, 1f);
            OcclusionBakeUI bake = null;
            foreach (GameObject root in EngineLoop.Roots()) bake = bake ?? root.GetComponent<OcclusionBakeUI>();
            SceneBuilder.Fill(bake, 0);
            bake.fileLocation.text = "occlusion.txt";
            bake.targetFPS.text = "30";
            bake.fileLocation.onEndEdit.AddListener(text => bake.OnCreateNewFileClicked());
            bake.targetFPS.onEndEdit.AddListener(text => bake.OnApplyTargetFPSClicked());
            Wire(bake.buttonStartAnewGO, bake.OnStartClicked);
            Wire(bake.buttonContinueAnewGO, bake.OnContinueClicked);
            Wire(bake.buttonPauseGO, bake.OnPauseClicked);
            Wire(bake.buttonPlayGO, bake.OnContinueClicked);

            GameObject merge = SceneBuilder.Root("testScript", roots);
            merge.transform.position = new Vector3(0f, 0f, 5f);
            merge.AddComponent<MeshFilter>();
            merge.AddComponent<MeshRenderer>();
            merge.AddComponent<testScript>();
            for (int i = 0; i < 2; i++) Renderer(merge, "part" + i, Quad(0f)).transform.position = new Vector3(i * 2f, 0f, 0f);
        }

        private static void Wire(GameObject go, UnityEngine.Events.UnityAction handler)
        {
            go.AddComponent<Button>().onClick.AddListener(handler);
        }

        /// <summary>A quad of 1×1 facing -z, its lightmap UVs in the quarter at (offset, 0).</summary>
        public static Mesh Quad(float offset)
        {
            Mesh mesh = new Mesh();
            mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f) };
            mesh.normals = new[] { -Vector3.forward, -Vector3.forward, -Vector3.forward, -Vector3.forward };
            mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) };
            mesh.uv2 = new[] { new Vector2(offset, 0f), new Vector2(offset + 0.5f, 0f), new Vector2(offset + 0.5f, 0.5f), new Vector2(offset, 0.5f) };
            mesh.triangles = new[] { 0, 2, 1, 0, 3, 2 };
            return mesh;
        }

        private static MeshRenderer Renderer(GameObject parent, string name, Mesh mesh)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            return go.AddComponent<MeshRenderer>();
        }
    }
}
