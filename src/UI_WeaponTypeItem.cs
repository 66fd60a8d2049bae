/*
 * A weapon category tab. Selecting it applies the shared selected colours and sprite and shows its
 * UI_WeaponBuyGroup together with that group's info panel, and unselecting reverses both. Start
 * registers the tab with the UI_Selectable component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeaponTypeItem : MonoBehaviour, IUI_Selectable
{
    public Text text;
    public UI_WeaponBuyGroup UI_weaponGroup;

    public void OnSelect()
    {
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;

        img.color = selectColor.selectedButtonColor;
        text.color = selectColor.selectedButtonImageColor;
        img.sprite = selectColor.selectedButtonSprite;
        UI_weaponGroup.SetSctive(true);
    }

    public void OnUnselect()
    {
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;
        img.color = selectColor.unselectedButtonColor;
        text.color = selectColor.unselectedButtonImageColor;
        img.sprite = selectColor.unselectedButtonSprite;
        UI_weaponGroup.SetSctive(false);
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<UI_Selectable>().AddImplementation(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
