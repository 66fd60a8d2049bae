/// <summary>
/// What a weapon is: its name and its position in the loadout.
/// </summary>
[System.Serializable]
public class WeaponData
{
    /// <summary>
    /// The weapons by name; the value is the weapon number (grenades from 51).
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
        HEGrenade = 51,
        FlashGrenade = 52,
        SmokeGrenade = 53
    }

    public Name name;
    public WeaponController.WeaponPosition weaponType;

    public static int GetWeaponNo(Name name)
    {
        return (int)name;
    }
}
