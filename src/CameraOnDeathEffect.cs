using UnityEngine;

/// <summary>
/// The camera of a player who died: it rises behind the body along the shot and looks back over it
/// at the killer.
/// </summary>
public class CameraOnDeathEffect : MonoBehaviour
{
    public float distance = 3f;
    public float height = 1.5f;

    public void OnPlayerDied(Vector3 dir, Transform victim, Transform killer)
    {
        Vector3 from = victim.position + Vector3.up * height;
        RaycastHit hit;
        // A wall behind the body stops the camera there.
        float dist = Raycaster.Raycast(from, dir, distance, out hit, null) ? hit.distance : distance;
        transform.position = from + dir.normalized * dist;
        transform.LookAt(killer);
    }
}
