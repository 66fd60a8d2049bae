using UnityEngine;

/// <summary>
/// A weapon skin as the store shows it: the weapon it is for, its series and its colours.
/// </summary>
[System.Serializable]
public class InventoryStoreData
{
    public int inventoryNO;
    public int weaponNO;
    public string name;
    public string nameSeries;
    public Sprite image;
    public Color colorMain = Color.white;
    public Color color1 = Color.white;
    public Color colorText = Color.white;
}
