using UnityEngine;

/// <summary>
/// A weapon's hold offset, which Weaponry takes up in Awake.
/// </summary>
public class WeaponOffset : MonoBehaviour
{
    [System.Serializable]
    public class OffsetInfo
    {
    }

    public OffsetInfo offsetInfo;
}
