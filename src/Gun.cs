using UnityEngine;

/// <summary>
/// The gun the player holds: its kind, its cartridges, its rate of fire and its aim dispersion.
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
    /// <summary>
    /// Which weapon this is: its number and name in the catalogue.
    /// </summary>
    public WeaponInfo weaponInfo = new WeaponInfo();
    public float damage;
    public float fireRate;
    public int magazine;
    public int curCartrigeCount;
    public int restCartrigeCount;
    public float addAngleAim;
    public float curAimDisp_angle;

    /// <summary>
    /// Dispersion in degrees, halved while aiming; each shot adds recoil to addAngleAim, which
    /// settles back at recoilRecovery degrees a second.
    /// </summary>
    public float aimDisp = 3f;
    public float recoil = 1f;
    public float recoilRecovery = 5f;

    private float timeShot = float.MinValue;

    /// <summary>
    /// The weapon's numbers from the catalogue, with a full magazine.
    /// </summary>
    public void SetData(PrefabContainer.WeaponContainer item)
    {
        weaponInfo.weaponNO = item.weaponNO;
        weaponInfo.name = item.name;
        weaponType = (WeaponType)item.weaponData.weaponType;
        damage = item.weaponData.damage;
        fireRate = item.weaponData.fireRate;
        magazine = curCartrigeCount = item.weaponData.magazine;
        restCartrigeCount = item.weaponData.reserve;
    }

    /// <summary>
    /// Takes a cartridge for a shot, unless the magazine is empty or the last shot was less than
    /// fireRate seconds ago.
    /// </summary>
    public bool Shoot()
    {
        if (curCartrigeCount == 0 || Time.time - timeShot < fireRate) return false;
        timeShot = Time.time;
        curCartrigeCount--;
        addAngleAim += recoil;
        return true;
    }

    /// <summary>
    /// Fills the magazine from the reserve, as far as the reserve goes.
    /// </summary>
    public void Reload()
    {
        int count = Mathf.Min(magazine - curCartrigeCount, restCartrigeCount);
        curCartrigeCount += count;
        restCartrigeCount -= count;
    }

    public void Aim(bool isAiming)
    {
        curAimDisp_angle = isAiming ? aimDisp / 2f : aimDisp;
        addAngleAim = Mathf.Max(0f, addAngleAim - recoilRecovery * Time.deltaTime);
    }
}
