using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the two loadout slot displays.
/// </summary>
public class UI_WeaponInventory : MonoBehaviour
{
    public UI_WeaponInventoryItem inventory1;
    public UI_WeaponInventoryItem inventory2;

    void Awake()
    {
    }

    public void SetWeapon(WeaponData.Name wName)
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
