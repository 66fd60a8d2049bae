/*
 * Builds and drives a slider-based grenade picker. CreateUpdateList rebuilds one hidden row for
 * each grenade with stock, plus a final cancel row, then UpdateDefaultItem refreshes defaultItem,
 * the summary slot, from the current choice. While enabled, SelectingItem maps slideCoeff onto the
 * rows every frame to pick curItem. GetSelectedItem commits a non-cancel curItem as the new
 * default. SetActive shows or hides every row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class UI_GrenadeSelectController : MonoBehaviour
{
    public GameObject itemPrefab;
    [HideInInspector]
    public UI_SliderController UI_grenadeSliderController;

    PrefabContainer prefabContainer;

    public List<UI_GrenadeSelectItem> listItem;

    public Sprite iconCancel;
    public UI_GrenadeSelectItem defaultItem;
    public Image cancelImage;
    /// <summary>
    /// Only the sign of this value is used: a negative value means the cancel choice.
    /// </summary>
    private int selectedItem;
    /// <summary>
    /// Slider position read by SelectingItem; only values in [0, 1) select a row.
    /// </summary>
    public float slideCoeff;
    private bool isEnabled;
    public UI_GrenadeSelectItem curItem;
    private UI_GrenadeSelectItem curSelected;

    void Awake()
    {
        // In test mode the field stays unset here, but UpdateDefaultItem assigns it from
        // PrefabContainer.instance anyway.
        if (!ApplicationController.isTestMode)
        {
            prefabContainer = PrefabContainer.instance;
        }
        if (listItem == null)
        {
            listItem = new List<UI_GrenadeSelectItem>();
        }
        AppLogger.Log("GREBNADE AWAKE DFFFF");
    }
	void Start ()
    {  
    }

    private void DestroyItems()
    {
        for (int i = 0; i < listItem.Count; i++)
        {
            Destroy(listItem[i].gameObject);
        }
        listItem.Clear();
    }
    public void CreateUpdateList(List<Weapon> list, int selectedItem, bool setDefault)
    {
        // With setDefault true the existing rows are kept, and only the selection and defaultItem
        // are refreshed.
        if (!setDefault)
        {
            int count = list.Count;
            DestroyItems();
            int rowCount = 0;
            // The loop runs one step past the last weapon (i == count) to add the cancel row, so
            // the cancel row is always created and always comes last, even for an empty list.
            for (int i = 0; i <= count; i++)
            {
                if ((i == count) || ((i < count) && (list[i].quant > 0)))
                {
                    GameObject temp = GameObject.Instantiate(itemPrefab, itemPrefab.transform.position, itemPrefab.transform.rotation);
                    UI_GrenadeSelectItem item = temp.GetComponent<UI_GrenadeSelectItem>();
                    item.transform.SetParent(transform);
                    item.transform.localScale = itemPrefab.transform.localScale;
                    // Each created row sits 97 units below the one before in local space; the
                    // third row ends 194 below the prefab position. Weapons with no stock leave no
                    // gap, because rowCount counts only created rows.
                    item.transform.localPosition -= new Vector3(0, 97 * rowCount, 0);
                    rowCount++;
                    if (i < count)
                    {
                        item.weapon = list[i];
                        item.iconImage.sprite = prefabContainer.GetWeaponIcon(list[i].weaponNO);
                        item.text.text = ""+ list[i].quant;
                        item.isCancelItem = false;
                    }
                    else
                    {
                        item.iconImage.sprite = iconCancel;
                        // The cancel row's weapon gets weaponNO -1 and is flagged with
                        // isCancelItem, so GetSelectedItem never makes it the default.
                        item.weapon.weaponNO = -1;
                        item.text.text = "";
                        item.isCancelItem = true;
                    }
                    // Rows are created hidden; SetActive(true) shows them.
                    item.gameObject.SetActive(false);
                    listItem.Add(item);
                }
            }
        }
        this.selectedItem = selectedItem;
        // Clearing curSelected makes UpdateDefaultItem fall back to the first row.
        curSelected = null;
        UpdateDefaultItem(selectedItem);
    }

    private void UpdateDefaultItem(int selectedItem)
    {
        if(listItem == null)
        {
            listItem = new List<UI_GrenadeSelectItem>();
        }
        prefabContainer = PrefabContainer.instance;
        if (curSelected == null)
        {
            // A count above one means at least one grenade row exists besides the trailing cancel
            // row; the first row then becomes the candidate.
            if (listItem.Count > 1)
            {
                curSelected = listItem[0];
            }
        }
        // A stocked candidate copies its icon, count and weapon into defaultItem. A negative
        // selectedItem keeps that icon but flags defaultItem as cancel and shows cancelImage.
        if (curSelected != null && (curSelected.weapon.quant > 0))
        {
            defaultItem.iconImage.sprite = curSelected.iconImage.sprite;
            defaultItem.text.text = "" + curSelected.weapon.quant;
            defaultItem.isCancelItem = (selectedItem < 0);
            defaultItem.weapon = curSelected.weapon;
            cancelImage.enabled = defaultItem.isCancelItem;
        }
        else
        {
            // With no stocked candidate, a non-negative selectedItem shows the first row if any
            // grenades exist, and otherwise the HE grenade icon with count 0 and no weapon. A
            // negative selectedItem shows the cancel icon.
            if (selectedItem >= 0)
            {
                if (listItem.Count > 1)
                {
                    defaultItem.iconImage.sprite = listItem[0].iconImage.sprite;
                    defaultItem.text.text = "" + listItem[0].text.text;
                    defaultItem.isCancelItem = false;
                    defaultItem.weapon = listItem[0].weapon;
                }
                else
                {
                    AppLogger.Log("  p  c " + prefabContainer);
                    defaultItem.iconImage.sprite = prefabContainer.GetWeaponIcon(WeaponData.GetWeaponNo(WeaponData.Name.HEGrenade));
                    defaultItem.text.text = "" + 0;
                    defaultItem.isCancelItem = false;
                    defaultItem.weapon = null;
                }
            }else
            {
                defaultItem.iconImage.sprite = iconCancel;
                defaultItem.text.text = "";
                defaultItem.isCancelItem = true;
                defaultItem.weapon = null;
            }
            cancelImage.enabled = defaultItem.isCancelItem;

        }
        // curSelected points at defaultItem until CreateUpdateList clears it or GetSelectedItem
        // replaces it.
        curSelected = defaultItem;
    }

    public void SetActive(bool isEnabled)
    {
        this.isEnabled = isEnabled;
        // SelectingItem runs first and the loop below then unselects every row, so a highlight
        // shows again only from the next Update.
        SelectingItem();
        for (int i = 0; i < listItem.Count; i++)
        {
            UI_GrenadeSelectItem item = listItem[i];
            item.SetActive(isEnabled);
            item.Unselect();
        }
    }
    public UI_GrenadeSelectItem GetSelectedItem()
    {
        // Only a non-cancel pick becomes the default; picking the cancel row returns it without
        // changing defaultItem. curItem is whatever SelectingItem chose last, or the value set in
        // the Inspector.
        if (!curItem.isCancelItem)
        {
             curSelected = curItem;
             UpdateDefaultItem(selectedItem);
        }
        return curItem;
    }
    public UI_GrenadeSelectItem GetDefaultItem()
    {
        return defaultItem;
    }
    private void SelectingItem()
    {
        if (isEnabled)
        {
            // The slider range is split into equal bands, one per row. With 4 rows, slideCoeff 0.6
            // falls in [0.5, 0.75) and picks row 2. A value below 0 or at 1 and above matches no
            // row, so every row is unselected and curItem keeps its last value.
            float coef = (1f / listItem.Count);
            for (int i = 0; i < listItem.Count; i++)
            {
                float areaPrev = i * coef;
                float areaNext = (i + 1) * coef;
                if ((areaPrev <= slideCoeff) && ( slideCoeff < areaNext))
                {
                    curItem = listItem[i];
                    curItem.Select();
                }
                else
                {
                    listItem[i].Unselect();
                }
            }
        }
    }
    void Update()
    {
       // This re-picks the row every frame and does nothing while the picker is disabled.
       SelectingItem();
    }
}
