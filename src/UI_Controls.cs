/*
 * Collects touch and keyboard controls into the player's input state. It is registered as the
 * listener for the fire and stats buttons and for both sliders. Button and slider events only set
 * pending flags and cached weapons. Each Update copies them into pController.inputs once and then
 * clears them, so reload, switch, grenade-cancel and weapon selection last a single frame. Crouch
 * and aim are not registered; their button state is polled instead. On desktop, Tab shows the
 * stats panel while held.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_Controls : MonoBehaviour, IUI_Interactable,IUI_Button{

    bool isToSwitch;
    bool isToReload;
    UI_PMButtonType onClickAction;
    #region selected_weapon_cache
    Weapon selectedGrenade;
    Weapon selectedGun;
    #endregion

    public static UI_Controls instance;

    #region buttons:sliders
    public UI_ButtonController buttonFire;
    public UI_ButtonController buttonFireLeft;
    public UI_ButtonController buttonFireRight;
    public UI_ButtonController buttonCrouch;
    public UI_ButtonController buttonAim;
    public UI_ButtonController buttonStats;
    public UI_SliderController sliderChangeWeapon;
    public UI_SliderController sliderSelectGrenade;

    #endregion
    public InputTouchScreen inputTouchScreen;
    public UI_PlayerStatsController playerStats;
    public UI_PlayMenuController UI_playMenu;
    public PlayerController pController;
    public GameController GC;
    public List<GameObject> mobilePanels;
    public List<GameObject> desktopPanels;

    #region button_events
    /// <summary>
    /// buy toggles the weapon buy menu even without a player. fire needs a player controller and
    /// sets isFiring on the click.
    /// </summary>
    public void OnClick(UI_ButtonController.ButtonType type) {
        PlayerController.Inputs curControls = pController != null ? pController.inputs : null;
        if (type == UI_ButtonController.ButtonType.buy) {
            UI_WeaponBuy buyMenu = ApplicationController.UI_playMenu.UI_weaponBuy;
            buyMenu.SetActive(!buyMenu.isEnabled);
        }
        if (curControls != null) {
            if (type == UI_ButtonController.ButtonType.fire) {
                curControls.isFiring = true;
            }
        }
    }
    public void OnButtonUp(UI_ButtonController.ButtonType type) {
    }
    /// <summary>
    /// Called every frame while fire is held, so isFiring is set again each frame.
    /// </summary>
    public void OnButtonHold(UI_ButtonController.ButtonType type) {
      
            PlayerController.Inputs curControls = pController != null ? pController.inputs : null;
            if (curControls != null) {
                if (type == UI_ButtonController.ButtonType.fire) {
                    curControls.isFiring = true;
                }
            }

    }
    #endregion
    bool isBeenCrouching;
    bool isClickFixed_crouch;
    #region button_interface_implementation
    public void OnClick() {
    }
    /// <summary>
    /// Slider actions land here. The action is stored until the next UpdateButtonInfo, which reads
    /// it once and resets it to NoAction.
    /// </summary>
    public void OnClick(UI_PMButtonType action) {
           
            AppLogger.Log("action " + action);
            if (action == UI_PMButtonType.Reload) {
                isToReload = true;
            }
            if(action == UI_PMButtonType.GrenadeCancel) {
                
            }
            
            onClickAction = action;
        
    }
    /// <summary>
    /// Cached until the next frame's UpdateButtonInfo hands it to the player inputs and clears the
    /// cache.
    /// </summary>
    public void OnWeaponSelected(Weapon selectedWeapon) {
        if (selectedWeapon.type == Weapon.Type.Gun) {
            selectedGun = selectedWeapon;
        }
        if (selectedWeapon.type == Weapon.Type.Grenade) {
            selectedGrenade = selectedWeapon;
        }
    }
    #endregion
    private void Awake() {
        instance = this;
        // Only the panels matching the running platform stay active; the other set is hidden.
        for(int i=0; i< desktopPanels.Count; i++) {
            desktopPanels[i].gameObject.SetActive(ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Desktop);
        }
        for (int i = 0; i < mobilePanels.Count; i++) {
            mobilePanels[i].gameObject.SetActive(ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Mobile);
        }

    }
    private void Start() {
        sliderChangeWeapon.SetActionImpl(this);
        sliderSelectGrenade.SetActionImpl(this);
        
        // Crouch and aim are not registered here; UpdateButtonInfo reads their isClicked and
        // curState directly.
        buttonStats.AddImplementation(this);
        buttonFire.AddImplementation(this);
        buttonFireRight.AddImplementation(this);
        buttonFireLeft.AddImplementation(this);
    }
    public void UpdateGunList(List<Weapon> weaponlist, int defaultItem) {
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Mobile) {
            sliderChangeWeapon.UpdateGunList(weaponlist, defaultItem);
        }
    }
    public void UpdateGrenadeList(List<Weapon> weaponlist, int defaultItem, bool isToSetDefault) {
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Mobile) {
            sliderSelectGrenade.UpdateGrenadeList(weaponlist, defaultItem, isToSetDefault);
        }
    }
    public void SetDeafultWeapon(int weaponNo) {
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Mobile) {
            sliderChangeWeapon.SetDeafaultWeapon(weaponNo);
            sliderSelectGrenade.SetDeafaultWeapon(weaponNo);
        }
    }
    private void UpdateButtonInfo() {
        PlayerController.Inputs buttonInfo = pController.inputs;
        // Each crouch click flips the stored state, so crouching is a toggle rather than a hold.
        if (buttonCrouch.isClicked) {
            isBeenCrouching = !isBeenCrouching;
        }
        
        buttonInfo.isCrouching = isBeenCrouching;

        // Aim is on for the click frame and while the button stays in its hold state.
        buttonInfo.isAiming = buttonAim.curState == UI_ButtonController.ButtonState.pointerDown || buttonAim.isClicked;
        buttonInfo.isReloading = isToReload;
        isToReload = false;
        if (isToSwitch) {
            buttonInfo.isSwitchWeapon = true;
            isToSwitch = false;
        } else {
            buttonInfo.isSwitchWeapon = false;
        }
        
        // True only in the frame after a GrenadeCancel action, because onClickAction is reset at
        // the end of this method.
        buttonInfo.isGrenadeCancel = onClickAction == UI_PMButtonType.GrenadeCancel ;
        if(selectedGun != null) {
            buttonInfo.selectedGun = selectedGun;
            selectedGun = null;
        }
        if (selectedGrenade != null) {
            buttonInfo.selectedGrenade = selectedGrenade;
            selectedGrenade = null;
        }
        // Reset last, so any action that arrives before the next frame is read exactly once.
        onClickAction = UI_PMButtonType.NoAction;
    }
    public void InitializeMenu() {
        if(ApplicationController.GC.matchType == MatchType.TDM) {

        }
    }
    // Update is called once per frame
    void Update () {
        // Tab shows the stats panel on key down and hides it on key up, so it stays visible only
        // while the key is held.
        if (ApplicationController.runningPlatform == ApplicationController.RunningPlatform.Desktop) {
            if (Input.GetKeyDown(KeyCode.Tab)) {
                playerStats.SetActive(true);
            }
            if (Input.GetKeyUp(KeyCode.Tab)) {
                playerStats.SetActive(false);
            }
        }
        if (pController != null) {
            UpdateButtonInfo();
        }
    }
}
