using UnityEngine;

/// <summary>
/// The gameplay camera: it follows the head of the player it is given, and the map's occlusion
/// follows it.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    /// <summary>
    /// Given at run time, when the player is spawned.
    /// </summary>
    [System.NonSerialized]
    public PlayerController pC;

    void Awake()
    {
        instance = this;
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    /// <summary>
    /// Puts the camera at the player's head, as every frame does.
    /// </summary>
    public void OnPlayerRespawn()
    {
        if (pC != null) {
            transform.position = pC.head.position;
            transform.rotation = pC.head.rotation;
        }
    }

    void LateUpdate()
    {
        OnPlayerRespawn();
        if (OcclusionPlayControl.Instance != null)
            OcclusionPlayControl.Instance.UpdateAtPoint(transform.position);
    }

    /// <summary>
    /// A ray over every layer but the excluded ones, the included ones always taken.
    /// </summary>
    public static bool PhysRaycast(Vector3 origin, Vector3 direction, float distance, out RaycastHit hit, string[] excludeLayers, string[] includeLayers, bool exclude, bool include)
    {
        int mask = ~0;
        if (exclude) mask &= ~LayerMask.GetMask(excludeLayers);
        if (include) mask |= LayerMask.GetMask(includeLayers);
        return Physics.Raycast(origin, direction, out hit, distance, mask);
    }
}
