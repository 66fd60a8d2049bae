/*
 * Draws a selectable mask tile in the inventory menu. Initialize reads the icon and name from
 * PrefabContainer by maskNO and works out the bought state from maskInfo, so both must be set
 * first. OnSelect registers the tile with UI_InventoryMenu and colours it. It then shows the buy
 * button for an unbought mask, or applies a bought one right away.
 */
using UnityEngine;
using UnityEngine.UI;



public class UI_MaskItem : MonoBehaviour
{
	public int maskNO;

	public Color colorSelected;
	public Color colorUnselected;

    public Image imgBorder;
    public Image imgLine;
    public Image imgBack;

    public GameObject okIconGO;
    public Text textPrice;
    public Text textName;

    public Mask maskInfo;

    public Image imgIcon;

    public bool isBought;

	// Use this for initialization
	void Start()
	{
	}

	void SetColor(Color color)
    {
        // Background, line and border always share one colour.
        imgBack.color = imgLine.color = imgBorder.color = color;
    }

    public void Initialize()
    {
        imgIcon.sprite = PrefabContainer.instance.GetMaskItem(maskNO).icon;
        textName.text = (PrefabContainer.instance.GetMaskItem(maskNO).name);
        // A missing maskInfo counts as not bought, and the price text then keeps whatever it
        // already held.
        if (maskInfo == null)
        {
            isBought = false;
        }
        else
        {
            isBought = maskInfo.IsBought;
        }

        if (isBought)
        {
            okIconGO.SetActive(true);
            textPrice.enabled = false;
        }
        else
        {
            okIconGO.SetActive(false);
            textPrice.enabled = true;

            if (maskInfo != null)
            {
                textPrice.text = maskInfo.Price;
            }
        }

    }

    public void OnSelect()
    {
        UI_InventoryMenu.Instance.SetSelected(this);
        UI_InventoryMenu.Instance.UnselectAll();

        // The colour is set after UnselectAll, so this tile stays highlighted even if that call
        // resets every tile.
        SetColor(colorSelected);

        if (isBought)
        {
            UI_InventoryMenu.Instance.buttonBuyGO.SetActive(false);
            UI_InventoryMenu.Instance.ApplyItem(this);
        }
        else
        {
            UI_InventoryMenu.Instance.buttonBuyGO.SetActive(true);
        }

    }

    public void OnUnselect()
    {
        SetColor(colorUnselected);
    }
	// Update is called once per frame
	void Update()
	{

	}
}
