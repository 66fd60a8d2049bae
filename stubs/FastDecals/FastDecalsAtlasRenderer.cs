// Stand-in for the Fast Decals plugin's FastDecalsAtlasRenderer: keeps the decals it is asked to draw, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class FastDecalsAtlasRenderer : MonoBehaviour
{
    public struct Decal { public Vector3 position; public float size; public int rectIndex; public Vector3 normal; }

    /// <summary>Most decals kept; drawing one more drops the oldest, as the plugin's ring of decals does.</summary>
    public int maxDecals = 1000;
    private readonly List<Decal> decals = new List<Decal>();

    public List<Decal> Decals { get { return decals; } }

    public void DrawDecal(Vector3 position, float size, int rectIndex, Vector3 normal)
    {
        if (maxDecals <= 0) return;
        while (decals.Count >= maxDecals) decals.RemoveAt(0);
        Decal d; d.position = position; d.size = size; d.rectIndex = rectIndex; d.normal = normal;
        decals.Add(d);
    }
}
