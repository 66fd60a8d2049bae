/// <summary>
/// Where a weapon sits in the player's loadout.
/// </summary>
public class WeaponController
{
    public enum WeaponPosition
    {
        Primary,
        Secondary,
        Grenade
    }
}
