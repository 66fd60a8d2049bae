using System.Collections.Generic;

/// <summary>
/// What the player wears in a match: the selected mask and the selected skin of each weapon.
/// </summary>
public class ManagerInventory
{
    public class Inventory
    {
        public int mask = -1;
        public Dictionary<int, int> weaponSkins = new Dictionary<int, int>();
    }

    public static ManagerInventory Instance = new ManagerInventory();

    public Inventory inventory = new Inventory();

    /// <summary>
    /// The skin number selected for the weapon, -1 for none.
    /// </summary>
    public int GetCurrentWeaponSkinNO(int weaponNo)
    {
        int skin;
        return inventory.weaponSkins.TryGetValue(weaponNo, out skin) ? skin : -1;
    }
}
