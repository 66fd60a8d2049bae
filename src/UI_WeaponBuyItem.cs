/*
 * A weapon button in the buy menu whose look follows whether the profile has the weapon open.
 * Awake subscribes Initialize to UI_WeaponBuy's onInitialize and runs it once. Clicking a locked
 * weapon only flashes the lock image. Clicking an open one selects its info button, equips the
 * weapon on the player controller when there is one, stores it as the primary or secondary weapon
 * number, and reinitializes an inventory slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WeaponBuyItem : MonoBehaviour, IUI_Button, IUI_Selectable
{
    public WeaponData.Name weapon;
    public Image imageLock;
    public Image imageWeapon;
    public UI_WeaponInfoGet wInfoButton;

    public void OnSelect()
    {
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;
        
        img.color = selectColor.selectedButtonColor;
        img.sprite = selectColor.selectedButtonSprite;
    }

    public void OnUnselect()
    {
        Image img = GetComponent<Image>();
        UI_WeaponSelectColor selectColor = UI_WeaponSelectColor.instance;

        img.color = selectColor.unselectedButtonColor;
        img.sprite = selectColor.unselectedButtonSprite;
    }

    #region IUI_Button implementation
    public void OnClick(UI_ButtonController.ButtonType type)
    {
        PlayerController pController = ApplicationController.GC.pController;
        int weaponNo = WeaponData.GetWeaponNo(weapon);

        // This returns before any selection or equip, so clicking a locked weapon never changes
        // the stored loadout.
        if (ManagerProfile.instance.GetWeaponRankInfo(weapon).isOpen == false)
        {
            wInfoButton.UI_weaponInfo.imageLocked.gameObject.GetComponent<UIclickFader>().OnClick();
            return;
        }

        wInfoButton.GetComponent<UI_Selectable>().OnSelect();
        wInfoButton.UI_weaponInfo.Initialize();

        if (pController != null)
            pController.SetWeapon(weaponNo);


        // Primary weapons are stored in weaponNo1, followed by a refresh of inventory2; every
        // other type goes to weaponNo2, followed by a refresh of inventory1.
        if (ApplicationController.prefabContainer.GetWeaponItem(weaponNo).weaponData.weaponType == WeaponController.WeaponPosition.Primary)
        {
            ApplicationController.GC.playerInfoSettable.weaponNo1 = weaponNo;
            UI_WeaponBuy.instance.inventory2.Initialize();
        }
        else
        {
            ApplicationController.GC.playerInfoSettable.weaponNo2 = weaponNo;
            UI_WeaponBuy.instance.inventory1.Initialize();
        }
    }

    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {

    }

    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {

    }
    #endregion

    void Awake()
    {
        // UI_WeaponBuy.instance must already exist when this Awake runs.
        UI_WeaponBuy.instance.onInitialize += Initialize;
        Initialize();
    }

    public void Initialize()
    {
        // The lock image's enabled flag also decides the weapon tint on the next lines.
        imageLock.enabled = !ManagerProfile.instance.GetWeaponRankInfo(weapon).isOpen;
        if (imageLock.enabled)
            imageWeapon.color = UI_WeaponSelectColor.instance.lockedWeaponColor;
        else
            imageWeapon.color = UI_WeaponSelectColor.instance.normalWeaponColor;
    }

    // Use this for initialization
    void Start()
    {
        GetComponent<UI_ButtonController>().AddImplementation(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
