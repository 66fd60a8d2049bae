using UnityEngine;

/// <summary>
/// An object that the occlusion bake tests for visibility from each cell, known by its ID.
/// </summary>
public class OcclusionObject : MonoBehaviour
{
    public int ID;
}
