using UnityEngine;

/// <summary>
/// The mask inventory: one item per mask of the catalogue, bought or not, and the equipped mask.
/// </summary>
public class UI_InventoryMenu : MonoBehaviour
{
    public static UI_InventoryMenu Instance;

    public GameObject buttonBuyGO;
    public UI_InventoryItem_Mask equippedMask;

    private UI_MaskItem selected;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each item learns its price and whether the player owns it; a selected mask is equipped.
    /// </summary>
    void OnEnable()
    {
        PlayerData player = Singleton<ProfileManager>.Instance.PlayerData;
        if (player == null) {
            return;
        }
        foreach (UI_MaskItem item in GetComponentsInChildren<UI_MaskItem>(true)) {
            PlayerInventoryData owned = player.Inventories.Find(i => i.Inventory.NumberCode == item.maskNO);
            InventoryData data = null;
            foreach (CaseData caseData in Singleton<ProfileManager>.Instance.GetAllCases()) {
                CaseInventoryData content = caseData.Inventories.Find(i => i.Inventory.NumberCode == item.maskNO);
                data = content == null ? data : content.Inventory;
            }
            item.maskInfo = new Mask(data == null ? "" : data.Cost.ToString(), data == null ? "" : data.Code, owned != null);
            item.Initialize();
            if (owned != null && owned.Selected) {
                ManagerInventory.Instance.inventory.mask = item.maskNO;
                equippedMask.SetItem(item.maskNO);
            }
        }
    }

    public void SetSelected(UI_MaskItem item)
    {
        selected = item;
    }

    /// <summary>
    /// The buy button: buys the selected mask when the coins reach its price, then shows it bought
    /// and equips it.
    /// </summary>
    public void BuySelected()
    {
        if (!Singleton<ProfileManager>.Instance.CanBuyInventory(selected.maskNO)) {
            return;
        }
        Singleton<ProfileManager>.Instance.BuyInventory(selected.maskNO);
        selected.maskInfo.IsBought = true;
        selected.Initialize();
        selected.OnSelect();
    }

    public void UnselectAll()
    {
        foreach (UI_MaskItem item in GetComponentsInChildren<UI_MaskItem>(true)) {
            item.OnUnselect();
        }
    }

    /// <summary>
    /// Equips the mask in place of the one worn, saved with the profile.
    /// </summary>
    public void ApplyItem(UI_MaskItem item)
    {
        int worn = ManagerInventory.Instance.inventory.mask;
        if (worn >= 0) {
            Singleton<ProfileManager>.Instance.UnSelectInventory(worn);
        }
        ManagerInventory.Instance.inventory.mask = item.maskNO;
        Singleton<ProfileManager>.Instance.SelectInventory(item.maskNO);
        equippedMask.SetItem(item.maskNO);
    }

    public void CancelItem(int maskNO)
    {
        Singleton<ProfileManager>.Instance.UnSelectInventory(maskNO);
    }
}
