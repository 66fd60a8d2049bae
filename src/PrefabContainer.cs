/*
 * Keeps lists of weapons, inventory entries and masks that are filled in the inspector, and
 * answers lookups by number through a static instance that Awake sets. Each lookup scans its list
 * with Find, so when two entries share a number the first one wins, and an unknown number gives
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The registry of weapon, skin and mask assets, looked up by number; skins and masks are numbered
/// as the backend's inventories.
/// </summary>
public class PrefabContainer : MonoBehaviour
{
    [System.Serializable]
    public class WeaponContainer
    {
        public int weaponNO;
        public string name;
        public Sprite imageIcon;
        public Sprite imageIconColored;
        public GameObject prefab;
        public WeaponData weaponData = new WeaponData();
    }

    [System.Serializable]
    public class MaskItem
    {
        public int maskNO;
        public string name;
        public Sprite icon;
    }

    public static PrefabContainer instance;

    public List<WeaponContainer> weapons = new List<WeaponContainer>();
    public List<InventoryStoreData> inventories = new List<InventoryStoreData>();
    public List<MaskItem> masks = new List<MaskItem>();

    void Awake()
    {
        // The last PrefabContainer to wake replaces any earlier one, and instance stays null until
        // some Awake has run.
        instance = this;
    }

    public WeaponContainer GetWeaponItem(int weaponNo)
    {
        return weapons.Find(w => w.weaponNO == weaponNo);
    }

    public Sprite GetWeaponIcon(int weaponNo)
    {
        WeaponContainer weapon = GetWeaponItem(weaponNo);
        // An unknown weapon number yields a null icon rather than a null reference error.
        return weapon == null ? null : weapon.imageIcon;
    }

    public InventoryStoreData GetInventoryData(int inventoryNo)
    {
        return inventories.Find(i => i.inventoryNO == inventoryNo);
    }

    public MaskItem GetMaskItem(int maskNo)
    {
        return masks.Find(m => m.maskNO == maskNo);
    }
}
