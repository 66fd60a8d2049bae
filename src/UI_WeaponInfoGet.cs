/*
 * A selectable tab that opens a weapon's info panel. OnSelect applies the shared selected colours
 * and sprite from UI_WeaponSelectColor and shows UI_weaponInfo. OnUnselect applies the unselected
 * ones and hides it. Awake calls OnUnselect so every tab starts collapsed, which requires
 * UI_WeaponSelectColor.instance to be set already. Start registers the tab with the UI_Selectable
 * on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeaponInfoGet : MonoBehaviour, IUI_Selectable
{
    public Image imageIcon;
    public UI_WeaponInfoItem UI_weaponInfo;

    public void OnSelect()
    {
        UI_weaponInfo.SetActive(true);
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;

        img.color = selectColor.selectedButtonColor;
        imageIcon.color = selectColor.selectedButtonImageColor;
        img.sprite = selectColor.selectedButtonSprite;
        UI_weaponInfo.SetActive(true);
    }

    public void OnUnselect()
    {
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;

        img.color = selectColor.unselectedButtonColor;
        imageIcon.color = selectColor.unselectedButtonImageColor;
        img.sprite = selectColor.unselectedButtonSprite;
        UI_weaponInfo.SetActive(false);
    }

    void Awake()
    {
        OnUnselect();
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
