/// <summary>
/// What a weapon is: its name, its position in the loadout, and how a gun of it shoots.
/// </summary>
[System.Serializable]
public class WeaponData
{
    /// <summary>
    /// The weapons by name; the value is the weapon number (grenades from 51; 47 ends an arms race).
    /// </summary>
    public enum Name
    {
        Pistol = 1,
        Revolver = 2,
        SMG = 11,
        Shotgun = 12,
        Rifle = 21,
        AssaultRifle = 22,
        SniperRifle = 31,
        GoldenPistol = 47,
        HEGrenade = 51,
        FlashGrenade = 52,
        SmokeGrenade = 53
    }

    public Name name;
    public WeaponController.WeaponPosition weaponType;

    /// <summary>
    /// Health a hit takes, seconds between shots, cartridges a magazine holds and those in reserve.
    /// </summary>
    public float damage;
    public float fireRate;
    public int magazine;
    public int reserve;

    public static int GetWeaponNo(Name name)
    {
        return (int)name;
    }
}
