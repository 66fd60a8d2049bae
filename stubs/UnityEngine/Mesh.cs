// Stand-in for UnityEngine.Mesh, MeshFilter and CombineInstance (Unity engine): the mesh data is
// held for real and CombineMeshes merges it; nothing is uploaded or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];
        private Vector3[] norms = new Vector3[0];
        private Vector2[] uv0 = new Vector2[0];
        private Vector2[] uv1 = new Vector2[0];
        private int[] tris = new int[0];
        private bool readable = true;

        public Bounds bounds { get; set; }
        public int vertexCount { get { return verts.Length; } }
        /// <summary>Held as set; the stand-in keeps a single triangle list.</summary>
        public int subMeshCount { get; set; } = 1;

        public Vector3[] vertices { get { return Read(verts); } set { verts = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return Read(norms); } set { norms = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return Read(uv0); } set { uv0 = (Vector2[])value.Clone(); } }
        public Vector2[] uv2 { get { return Read(uv1); } set { uv1 = (Vector2[])value.Clone(); } }
        /// <summary>
        /// Unlike Unity's triangles setter, this one neither checks the indices against the vertex
        /// count nor recalculates the bounds.
        /// </summary>
        public int[] triangles { get { return Read(tris); } set { tris = (int[])value.Clone(); } }

        private T[] Read<T>(T[] data)
        {
            if (!readable) throw new InvalidOperationException("Not allowed to access the mesh data: it was uploaded and made no longer readable.");
            return (T[])data.Clone();
        }

        public void SetVertices(List<Vector3> inVertices) { verts = inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { norms = inNormals.ToArray(); }

        /// <summary>
        /// Channels other than 0 and 1 are silently dropped here, while Unity accepts channels 0 to
        /// 7.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            if (channel == 0) uv0 = uvs.ToArray();
            else if (channel == 1) uv1 = uvs.ToArray();
        }

        /// <summary>
        /// The submesh argument is ignored and the bounds stay unchanged, whereas Unity sets that
        /// submesh and recalculates the bounds in this overload.
        /// </summary>
        public void SetTriangles(List<int> inTriangles, int submesh)
        {
            foreach (int i in inTriangles)
                if (i < 0 || i >= verts.Length) throw new ArgumentException("Mesh.SetTriangles: triangle index out of bounds.");
            tris = inTriangles.ToArray();
        }

        public void RecalculateBounds()
        {
            if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = verts[0], max = verts[0];
            foreach (Vector3 v in verts) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void UploadMeshData(bool markNoLongerReadable) { if (markNoLongerReadable) readable = false; }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }

        /// <summary>Merges the meshes into one submesh, each moved by its matrix.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>(), uv2s = new List<Vector2>();
            List<int> t = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                Matrix4x4 m = useMatrices ? ci.transform : Matrix4x4.identity;
                int offset = v.Count;
                foreach (Vector3 p in ci.mesh.verts) v.Add(m.MultiplyPoint3x4(p));
                foreach (Vector3 p in ci.mesh.norms) n.Add(m.MultiplyVector(p).normalized);
                uvs.AddRange(ci.mesh.uv0);
                uv2s.AddRange(ci.mesh.uv1);
                foreach (int i in ci.mesh.tris) t.Add(i + offset);
            }
            if (v.Count > 65535) throw new ArgumentException("Mesh.CombineMeshes: more than 65535 vertices in a 16-bit index mesh.");
            verts = v.ToArray();
            norms = n.ToArray();
            uv0 = uvs.ToArray();
            uv1 = uv2s.ToArray();
            tris = t.ToArray();
            RecalculateBounds();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// Returns the shared mesh itself, unlike Unity, whose mesh getter gives each object its
        /// own copy on first access.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
}
