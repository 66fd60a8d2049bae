using UnityEngine;

/// <summary>
/// One case model of the opener (long or short): it shows the weapon that dropped in its place.
/// </summary>
public class CaseObjectControl : MonoBehaviour
{
    public Transform weaponPlace;

    private GameObject weapon;

    public void SetWeapon(IArmoryPresentable inventory)
    {
        if (weapon != null) {
            Destroy(weapon);
        }
        int weaponNo = PrefabContainer.instance.GetInventoryData(inventory.GetInventoryNO()).weaponNO;
        weapon = Instantiate(PrefabContainer.instance.GetWeaponItem(weaponNo).prefab, weaponPlace);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
