using UnityEngine;

/// <summary>
/// One case model of the opener (long or short): it shows the weapon that dropped.
/// </summary>
public class CaseObjectControl : MonoBehaviour
{
    public IArmoryPresentable inventory;

    public void SetWeapon(IArmoryPresentable inventory)
    {
        this.inventory = inventory;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
