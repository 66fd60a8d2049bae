using UnityEngine;

/// <summary>
/// The gun the player holds: its kind, its cartridges and its aim dispersion.
/// </summary>
public class Gun : MonoBehaviour
{
    public enum WeaponType
    {
        Primary,
        Secondary,
        Torch
    }

    public WeaponType weaponType;
    public int curCartrigeCount;
    public int restCartrigeCount;
    public float addAngleAim;
    public float curAimDisp_angle;
}
