using UnityEngine;

/// <summary>
/// A weapon skin or a mask as the store shows it: the weapon it is for (none for a mask), its series
/// and its colours. The armory presents it by its number and kind.
/// </summary>
[System.Serializable]
public class InventoryStoreData : IArmoryPresentable
{
    public int inventoryNO;
    public int weaponNO;
    public string name;
    public string nameSeries;
    public Sprite image;
    public Color colorMain = Color.white;
    public Color color1 = Color.white;
    public Color colorText = Color.white;

    int IArmoryPresentable.GetInventoryNO()
    {
        return inventoryNO;
    }

    /// <summary>
    /// A primary weapon goes in the long case, a secondary one in the short case; no weapon is a mask.
    /// </summary>
    CaseOpeningObject.InventoryType IArmoryPresentable.GetType()
    {
        PrefabContainer.WeaponContainer weapon = PrefabContainer.instance.GetWeaponItem(weaponNO);
        if (weapon == null) {
            return CaseOpeningObject.InventoryType.mask;
        }
        return weapon.weaponData.weaponType == WeaponController.WeaponPosition.Primary ? CaseOpeningObject.InventoryType.Weaponlong : CaseOpeningObject.InventoryType.WeaponShort;
    }
}
