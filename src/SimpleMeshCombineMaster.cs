/*
 * Exposes one inspector flag that requests lightmap UV generation, off by default.
 */
using UnityEngine;

public class SimpleMeshCombineMaster : MonoBehaviour {

    public bool generateLightmapUV = false;
}
