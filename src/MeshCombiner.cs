/*
 * Merges mesh filters into one mesh, and copies second-channel UVs from a source mesh onto a
 * target mesh whose triangles have the same positions and normals. CopyUV2 loads both meshes into
 * the shared static lists, builds Triangle records, and sorts the source triangles by sortID. For
 * each target triangle, it finds a match by binary search plus a scan over equal sortIDs.
 * ApplyVertUVs then writes the source UV into the matching target vertex, or queues a split copy
 * of that vertex when it already holds a different UV. Finally the split vertices are appended and
 * the target mesh is rebuilt. All working lists are static and reset by CopyUV2, so only one copy
 * can run at a time.
 */
using UnityEngine;
using System.Collections.Generic;

using System;


public class MeshCombiner {

    /// <summary>
    /// One triangle's three positions plus the mesh indices they were read from; uvIndex is later
    /// redirected to a split vertex when one is created.
    /// </summary>
    public class Triangle {
        public List<Vector3> verts; // triangle verts
        public List<Vector3> normals;   // per vertex normal
        public List<int> uvIndex;   // triangle verts uv index
        public int sortID = -1;

        public Triangle(int vertex1, int vertex2, int vertex3, List<Vector3> sourceVerts) {
            verts = new List<Vector3>();
            uvIndex = new List<int>();

            verts.Add(sourceVerts[vertex1]);
            verts.Add(sourceVerts[vertex2]);
            verts.Add(sourceVerts[vertex3]);
            uvIndex.Add(vertex1);
            uvIndex.Add(vertex2);
            uvIndex.Add(vertex3);

            // Average distance of the three vertices from the origin, truncated: magnitudes 1, 2
            // and 4 give 7/3 = 2.33, so 2. Identical triangles always share a sortID, but
            // unrelated triangles can too.
            sortID = (int) ((verts[0].magnitude + verts[1].magnitude + verts[2].magnitude)/3.0f);
        }
    }

    /// <summary>
    /// Must return exactly -1, 0 or 1, since FindElement tests for those values only.
    /// </summary>
    public delegate int ComparatorT<T>(T a, T b);

    /// <summary>
    /// targetUV collects the target's new uv2 values, targetUV0 keeps the target's first UV
    /// channel, and sourceUV holds the uv2 values being copied.
    /// </summary>
    private static List<Vector2> targetUV;
    private static List<Vector2> sourceUV;
    private static List<Vector2> targetUV0;

    private static List<Vector3> targetVert;
    private static List<Vector3> sourceVert;

    private static List<Vector3> targetNormals;
    private static List<Vector3> sourceNormals;

    /// <summary>
    /// Data for split vertices: entry k in each add list describes the same new vertex, whose index
    /// is the target vertex count plus k.
    /// </summary>
    private static List<Vector3> addVertices;
    private static List<Vector2> addUV1;
    private static List<Vector2> addUV2;
    private static List<Vector3> addNormals;

    /// <summary>
    /// True once a target vertex has received a uv2 value, so a second, different value forces a
    /// split.
    /// </summary>
    private static List<bool> isVertexUsed;
    private static int changedVertCount; // overwritten UV count
    public static string path = "/Users/devuser/Occlusion Test/Assets/Occlusion/OcclusionData/check.txt";

    /// <summary>
    /// Each filter's mesh is placed by an offset from the target's position, with its own rotation
    /// and lossy scale; CombineMeshes merges everything into one submesh using those matrices.
    /// </summary>
    public static void Combine(List<MeshFilter> mFilterList, MeshFilter targetObject)
    {
        CombineInstance[] combine = new CombineInstance[mFilterList.Count];

        int i = 0;
        foreach (MeshFilter m in mFilterList)
        {
            CombineInstance ci = new CombineInstance();
            ci.mesh = m.sharedMesh;
            Matrix4x4 trs = Matrix4x4.TRS(m.transform.position - targetObject.transform.position, m.transform.rotation, m.transform.lossyScale);
            ci.transform = trs;
            combine[i] = ci;
            i++;
        }

        targetObject.sharedMesh = new Mesh();
        targetObject.sharedMesh.CombineMeshes(combine, true, true);
    }
    /// <summary>
    /// Vertex order is ignored, so the same triangle with rotated winding still matches. Normals
    /// come from targetNormals for the first argument and sourceNormals for the second, so a target
    /// triangle must be passed first.
    /// </summary>
    private static bool EqualTris(Triangle triang1, Triangle triang2)
    {
        int sameVertCount = 0;
        for (int i = 0; i < 3; i++) // t1
        {
            bool vertUvSame = false;
            for (int j = 0; j < 3; j++) // t2
            {
                if (Vector3.Distance(triang1.verts[i], triang2.verts[j]) < 1e-06f&&
                    Vector3.Distance(targetNormals[triang1.uvIndex[i]],sourceNormals[triang2.uvIndex[j]])<1e-07f)
                {
                    vertUvSame = true;
                    break;
                }
            }
            if(vertUvSame){
                sameVertCount++;
            }
        }
        return (sameVertCount == 3) ? true : false;
        
    }

    /// <summary>
    /// Ascending by sortID, the order sourceTriangles is sorted in before any search.
    /// </summary>
    private static int Comparator(Triangle a, Triangle b) // Ascending
    {
        if (a.sortID > b.sortID)
            return 1;
        if (a.sortID == b.sortID)
            return 0;
        return -1;
    }
    /// <summary>
    /// Binary search over a list already sorted by comparer; it returns some equal element, not
    /// necessarily the first. With sortIDs [1,2,2,3], searching 2 tests index 1 first and returns
    /// it. An empty list gives high = -1, so the loop is skipped and -1 is returned.
    /// </summary>
    public static int FindElement<T>(T searchElement, List<T> list, ComparatorT<T> comparer)
    {
        int low = 0, high = (list.Count - 1);
        int mid;
        while (low <= high)
        {
            mid = (low + high) / 2;
            if (comparer(searchElement, list[mid]) == -1)
                high = mid - 1;
            else if (comparer(searchElement, list[mid]) == 1)
                low = mid + 1;
            else if (comparer(searchElement, list[mid]) == 0)
                return mid;
            else
                return -1;  // -1 : match not found
        }
        return -1; // match not found
    }
    /// <summary>
    /// The binary search lands somewhere inside the run of equal sortIDs, so the run is scanned
    /// upward and then downward from that point, testing each triangle with EqualTris.
    /// </summary>
    public static int FindTriangleIndex(Triangle triangle, List<Triangle> listTriangle)
    {
        int index = FindElement<Triangle>(triangle, listTriangle, Comparator);
        if (index == -1) return -1;

        int i = index;
        while (i < listTriangle.Count && triangle.sortID == listTriangle[i].sortID) { // total same
            if (EqualTris(triangle, listTriangle[i]))
                return i;
            i++;
        }
        i = index;
        while (i >= 0 && triangle.sortID == listTriangle[i].sortID) { // total same
            if (EqualTris(triangle, listTriangle[i]))
                return i;
            i--;
        }
        return -1;
    }

    /// <summary>
    /// For each target vertex, the source vertex at the same position supplies its uv2 value.
    /// </summary>
    private static void ApplyVertUVs(Triangle triang1, Triangle triang2)
    {
        // (i, (0, 1, 2)) <-- (j, (0, 1, 2)) 
        for (int i = 0; i < 3; i++) // t1
        {
            int index = -1;
            for (int j = 0; j < 3; j++) // t2
            {
                if (Vector3.Distance(triang1.verts[i], triang2.verts[j]) < 1e-06f) {
                    index = triang2.uvIndex[j];
                    break;
                }
            }
            int uindex1 = triang1.uvIndex[i];
            if(uindex1 <0 || index < 0 || uindex1 >= targetUV.Count || index >= sourceUV.Count)
                Debug.Log("out : "+uindex1+" ; "+ index);
            if (isVertexUsed[uindex1] && Vector2.Distance(sourceUV[index],targetUV[uindex1])>1e-06)
            {
                // A vertex already holding a different UV is split: with 100 target UVs and 2
                // queued splits, the new index is 102, the slot it gets once the add lists are
                // appended.
                triang1.uvIndex[i] = targetUV.Count + addUV1.Count;
                addUV2.Add(sourceUV[index]);
                addVertices.Add(targetVert[uindex1]);
                addUV1.Add(targetUV0[uindex1]);
                addNormals.Add(targetNormals[uindex1]);

            }
            else {
                targetUV[uindex1] = sourceUV[index];
            }
            isVertexUsed[uindex1] = true;

            // Counts every processed vertex, split or not; it is only reported in the final log.
            changedVertCount++;
        }
    }

    /// <summary>
    /// Rewrites targetMesh in place. It expects the target's uv array to be at least as long as its
    /// uv2 array, since both are read with the same index.
    /// </summary>
    public static void CopyUV2(Mesh targetMesh, Mesh sourceMesh)
    {
        changedVertCount = 0;

        targetUV = new List<Vector2>();
        sourceUV = new List<Vector2>();
        targetUV0 = new List<Vector2>();
        targetVert = new List<Vector3>();
        sourceVert = new List<Vector3>();
        targetNormals = new List<Vector3>();
        sourceNormals = new List<Vector3>();
        isVertexUsed = new List<bool>();

        addVertices = new List<Vector3>();
        addUV1 = new List<Vector2>();
        addUV2 = new List<Vector2>();
        addNormals = new List<Vector3>();

        for (int i = 0; i < sourceMesh.uv2.Length; i++)
            sourceUV.Add(sourceMesh.uv2[i]);

        for (int i = 0; i < targetMesh.uv2.Length; i++)
        {
            // (-1, -1) stays on any target vertex that no matched triangle touches.
            targetUV.Add(new Vector2(-1f, -1f));
            isVertexUsed.Add(false);
            targetUV0.Add(targetMesh.uv[i]);
        }

        for (int i = 0; i < sourceMesh.vertices.Length; i++)
            sourceVert.Add(sourceMesh.vertices[i]);

        for (int i = 0; i < targetMesh.vertices.Length; i++)
            targetVert.Add(targetMesh.vertices[i]);

        for (int i = 0; i < sourceMesh.normals.Length; i++)
            sourceNormals.Add(sourceMesh.normals[i]);

        for (int i = 0; i < targetMesh.normals.Length; i++)
            targetNormals.Add(targetMesh.normals[i]);

        List<Triangle> sourceTriangles = new List<Triangle>();
        List<Triangle> targetTriangles = new List<Triangle>();

        for (int i = 0; i < sourceMesh.triangles.Length; i++)
        {
            // Indices come in groups of three, so the triangle is built at the last index of each
            // group: i = 2 uses indices 0, 1 and 2.
            if ((i + 1) % 3 == 0) { // complete index of triangle
                sourceTriangles.Add(new Triangle(sourceMesh.triangles[i - 2],
                                                 sourceMesh.triangles[i - 1],
                                                 sourceMesh.triangles[i],
                                                 sourceVert));
            }
        }
        for (int i = 0; i < targetMesh.triangles.Length; i++)
        {
            if ((i + 1) % 3 == 0) { // complete index of triangle
                targetTriangles.Add(new Triangle(targetMesh.triangles[i - 2],
                                                 targetMesh.triangles[i - 1],
                                                 targetMesh.triangles[i],
                                                 targetVert));
            }
        }

        // Sorting sourceTriangles in ascending order
        sourceTriangles.Sort(Comparator);

        // Sorting is required because FindTriangleIndex relies on binary search.
        int count = 0;
        for (int i = 0; i < targetTriangles.Count; i++)
        {
            int dup = 0; // check dup
            int index = FindTriangleIndex(targetTriangles[i], sourceTriangles);
            if (index == -1) {
                Debug.Log("Triangle Not Found");
                continue;
            }
            else
            {   // index is the middle element of all same sortID
                // After a match, both lists are walked in step while consecutive triangles keep
                // matching. On the first mismatch, both indices step back so the outer i++ resumes
                // at the unmatched target triangle. Example: a match at i = 5, src = 20 where 6/21
                // and 7/22 match but 8/23 don't leaves i = 7, so the next pass checks 8.
                if (EqualTris(targetTriangles[i], sourceTriangles[index]))
                {
                    dup++;
                    int tar = i, src = index;
                    while (true) {
                        ApplyVertUVs(targetTriangles[tar], sourceTriangles[src]);
                        count++;
                        tar++;
                        src++;

                        if (!(targetTriangles.Count > tar && sourceTriangles.Count > src &&
                            targetTriangles.Count > tar && sourceTriangles.Count > src &&
                              EqualTris(targetTriangles[tar], sourceTriangles[src])))
                        {
                            tar--;
                            src--;
                            i=tar;index=src;
                            break;
                        }

                    }


                }
                if (dup > 1)
                {
                    Debug.Log("Dublicate ###");
                }
            }
        }
        Debug.Log("count : " + count + " " + changedVertCount);

        // Re-orient TargetTriangles
        List<int> orderedTargetTriangles = new List<int>();
        // Rebuilds the index buffer from uvIndex, which now points at split vertices where
        // ApplyVertUVs created them.
        foreach (Triangle t in targetTriangles)
        {
            orderedTargetTriangles.Add(t.uvIndex[0]);
            orderedTargetTriangles.Add(t.uvIndex[1]);
            orderedTargetTriangles.Add(t.uvIndex[2]);

        }

        // Appended in the order the split indices were handed out, so each redirected index lands
        // on its own copy.
        foreach (Vector3 v in addVertices)
            targetVert.Add(v);

        foreach (Vector3 n in addNormals)
            targetNormals.Add(n);

        foreach (Vector2 s in addUV1)
            targetUV0.Add(s);
        
        foreach (Vector2 s in addUV2)
        {
            targetUV.Add(s);
            Debug.Log("add US :"+s);
        }

        // Vertices are set before triangles so that indices into the appended vertices are within
        // range.
        targetMesh.SetVertices(targetVert);
        targetMesh.SetNormals(targetNormals);
        targetMesh.SetUVs(0, targetUV0);
        targetMesh.SetUVs(1, targetUV);
        // Every triangle goes to the one submesh left, so none is drawn twice.
        targetMesh.subMeshCount = 1;
        targetMesh.SetTriangles(orderedTargetTriangles, 0);
        targetMesh.RecalculateBounds();
        // Passing true releases the CPU-side copy, so scripts can no longer read this mesh's data
        // afterwards.
        targetMesh.UploadMeshData(true);
    }
}
