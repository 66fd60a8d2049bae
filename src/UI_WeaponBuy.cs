/*
 * Weapon purchase screen. Start registers the cancel button and calls Inititialize, which raises
 * onInitialize for its subscribers and then initializes each weapon group in list order. SetActive
 * toggles the GameObject and the WeaponSelectMenu canvas group together and records isEnabled, and
 * the cancel button closes the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_WeaponBuy : MonoBehaviour, IUI_Button
{
    public UI_WeaponInventoryItem inventory1;
    public UI_WeaponInventoryItem inventory2;

    [HideInInspector]
    public bool isEnabled;

    public delegate void InitializeMethod();

    public event InitializeMethod onInitialize;

    public List<UI_WeaponBuyGroup> weaponGroups;

    public static UI_WeaponBuy instance;

    public UI_ButtonController buttonCancel;

    public void OnClick(UI_ButtonController.ButtonType type)
    {
        if (type == UI_ButtonController.ButtonType.cancel)
        {
            SetActive(false);
        }
    }

    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {
       
    }
    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {
    }

    void Awake()
    {
        // Setting the static instance in Awake lets other scripts reach it before Start runs.
        instance = this;

    }

    void Start()
    {
        buttonCancel.AddImplementation(this);

        Inititialize();
    }

    /// <summary>
    /// The parameter shadows the field, so the field is written through this.isEnabled.
    /// </summary>
    public void SetActive(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
        if (isEnabled)
        {
            this.isEnabled = true;
            ApplicationController.UI_playMenu.EnableCanvasGroup(CanvasGroupType.WeaponSelectMenu);
        }
        else
        {
            this.isEnabled = false;
            ApplicationController.UI_playMenu.DisableCanvasGroup(CanvasGroupType.WeaponSelectMenu);
        }
    }
    public void haha()
    {

    }

    public void Inititialize()
    {
        // The event is null when nothing has subscribed, so it is checked before being raised.
        if (onInitialize != null)
        {
            onInitialize();
        }

        foreach (UI_WeaponBuyGroup a in weaponGroups)
        {
            a.Initialize();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
