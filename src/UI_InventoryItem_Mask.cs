/*
 * Shows the equipped mask slot: SetItem stores the mask number, sets its icon and shows the slot,
 * and OnCancel undoes this.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_InventoryItem_Mask : MonoBehaviour
{
    [HideInInspector]
    public int maskNO;

    public Image maskImg;

	void Start()
	{
		
	}

    public void OnCancel()
    {
        UI_InventoryMenu.Instance.CancelItem(maskNO);
        // Sets the inventory's mask to -1 after the menu cancels this item.
        ManagerInventory.Instance.inventory.mask = -1;

        gameObject.SetActive(false);
    }

	public void SetItem(int itemNo)
	{
        maskNO = itemNo;
        maskImg.sprite = PrefabContainer.instance.GetMaskItem(itemNo).icon;

		gameObject.SetActive(true);
	}

    void Update()
    {
    }
}
