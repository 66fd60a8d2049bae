/// <summary>
/// What the player wears in a match: the selected mask and the selected skin of each weapon.
/// </summary>
public class ManagerInventory
{
    public class Inventory
    {
        public int mask = -1;
    }

    public static ManagerInventory Instance = new ManagerInventory();

    public Inventory inventory = new Inventory();

    /// <summary>
    /// The number of the skin the profile has selected for the weapon, -1 for none.
    /// </summary>
    public int GetCurrentWeaponSkinNO(int weaponNo)
    {
        PlayerData player = Singleton<ProfileManager>.Instance.PlayerData;
        PlayerInventoryData skin = player == null ? null : player.Inventories.Find(i => i.Selected && PrefabContainer.instance.GetInventoryData(i.Inventory.NumberCode).weaponNO == weaponNo);
        return skin == null ? -1 : skin.Inventory.NumberCode;
    }
}
