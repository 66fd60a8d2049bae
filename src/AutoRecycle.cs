using ObjectPoolExtension;
using UnityEngine;

/// <summary>
/// A pooled effect goes back to its pool delay seconds after it was spawned.
/// </summary>
public class AutoRecycle : MonoBehaviour
{
    public float delay = 2f;

    private float timeSpawned;

    void OnEnable()
    {
        timeSpawned = Time.time;
    }

    void Update()
    {
        if (GetDelay() <= 0f) gameObject.Recycle();
    }

    /// <summary>
    /// The seconds left before it is recycled.
    /// </summary>
    public float GetDelay()
    {
        return delay - (Time.time - timeSpawned);
    }
}
