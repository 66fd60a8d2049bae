// The host's build of the play menu's HUD, weapon buy menu, pause menu and hint, as the scene holds
// them: beside the health and ammo, the armor, the spawn lock's countdown, the bars' colours, the
// damage flashes, the legacy HUD (PlayMenu) with its time and scores, the sniper sight hidden, a
// pause button; the buy menu with a tab per loadout slot, a button and an info panel per weapon
// of the catalogue, and the two loadout slots; the pause menu's buttons and options; the controls
// hint; the scene's empty components (bar panels, last-weapon panel, rank window, buy menu's
// parts) in their places. Plain values; art is blank.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class HudBuilder
    {
        private static readonly Color yellow = new Color(1f, 0.8f, 0f, 1f);
        private static readonly Color red = new Color(1f, 0f, 0f, 1f);
        private static readonly Color blue = new Color(0f, 0.4f, 1f, 1f);

        public static void Build(UI_PlayMenuController menu)
        {
            menu.gameObject.tag = "PlayMenu";
            UI_IndicatorsController hud = menu.UI_indicators;
            UI_IndicatorArmor armor = SceneBuilder.Child(hud.gameObject, "UI_indArmor").AddComponent<UI_IndicatorArmor>();
            SceneBuilder.Fill(armor, 3);
            hud.UI_indHP.defaultColor = armor.defaultColor = Color.white;
            hud.UI_indHP.damagedColor_50 = armor.damagedColor_50 = yellow;
            hud.UI_indHP.damagedColor_25 = armor.damagedColor_25 = red;
            UI_IndicatorTimer lockTimer = SceneBuilder.Child(hud.gameObject, "UI_TimerLock").AddComponent<UI_IndicatorTimer>();
            lockTimer.isCountdown = true;
            SceneBuilder.Fill(lockTimer, 3);
            lockTimer.timerMin.transform.SetParent(lockTimer.timerPanel.transform, false);
            lockTimer.timerSec.transform.SetParent(lockTimer.timerPanel.transform, false);
            lockTimer.timerPanel.SetActive(false);
            hud.UI_indHP.gameObject.AddComponent<UI_BarPanel>();
            armor.gameObject.AddComponent<UI_BarPanel>();
            menu.UI_indicatorsMatchInfo.ARM_lastWeapon.AddComponent<UI_LastWeaponPanel>();
            foreach (GameObject root in EngineLoop.Roots()) {
                if (root.GetComponent<UI_WindwosManager>() != null) root.GetComponent<UI_WindwosManager>().panelRank.gameObject.AddComponent<UI_RankShowWindow>();
            }
            // A hit's flash fades in a second.
            hud.UI_damage.lifeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
            PlayMenu legacy = menu.gameObject.AddComponent<PlayMenu>();
            SceneBuilder.Fill(legacy, 1);
            legacy.damageIndicator.lifeCurve = hud.UI_damage.lifeCurve;
            legacy.counterTerroristColor = blue;
            legacy.terroristColor = red;
            menu.UI_aim.sightImage_sniper.SetActive(false);
            Button(menu.gameObject, "buttonPause", menu.OnPauseClicked);

            WeaponBuy(menu.UI_weaponBuy);

            UI_PauseMenu pause = menu.pauseMenu;
            Button(pause.panelPauseMenu, "buttonResume", pause.OnResumeClicked);
            Button(pause.panelPauseMenu, "buttonOptions", pause.OnOptionsClicked);
            Button(pause.panelPauseMenu, "buttonTeam", pause.OnTeamSelectClicked);
            Button(pause.panelPauseMenu, "buttonExit", pause.OnExitClicked);
            Button(pause.panelExitConfirm, "buttonYes", () => pause.OnExitConfirm(true));
            Button(pause.panelExitConfirm, "buttonNo", () => pause.OnExitConfirm(false));
            pause.panelExitConfirm.SetActive(false);
            UI_OptionsPanel options = pause.panelOptions;
            Object.DestroyImmediate(options.backMenu);
            options.backMenu = pause.panelPauseMenu;
            options.inputName.onEndEdit.AddListener(text => options.OnNameChanged());
            options.sliderSensiv.onValueChanged.AddListener(value => options.OnSensivityChanged());
            Button(options.gameObject, "buttonBack", options.OnHide);
            options.gameObject.SetActive(false);

            // The hint is its layer's object, shown by its Start when the play menu first shows; its
            // animation ends, then the skip button shows.
            GameObject hints = menu.GetComponent<UI_CanvasGroupController>().listCanvasGroup.Find(l => l.canvasType == CanvasGroupType.Hints).gameObject;
            RuntimeAnimatorController states = new RuntimeAnimatorController();
            states.AddState("IsToShow", 1f).next = "Ended";
            states.AddState("Ended", float.PositiveInfinity);
            hints.AddComponent<Animator>().runtimeAnimatorController = states;
            HintDefault hint = hints.AddComponent<HintDefault>();
            SceneBuilder.Fill(hint, 1);
            hint.objButton_skip.AddComponent<Button>().onClick.AddListener(hint.Hide);
            hint.objButton_skip.SetActive(false);
            hints.SetActive(true);
        }

        /// <summary>
        /// The buy menu: its palette, the two loadout slots, and a tab per slot (primaries shown)
        /// with its group of weapon buttons and its group of info tabs, one per weapon.
        /// </summary>
        private static void WeaponBuy(UI_WeaponBuy buy)
        {
            UI_WeaponSelectColor colors = buy.gameObject.AddComponent<UI_WeaponSelectColor>();
            buy.gameObject.AddComponent<UI_menuWeaponSelect>();
            UI_WeaponInventory loadout = buy.gameObject.AddComponent<UI_WeaponInventory>();
            loadout.inventory1 = buy.inventory1;
            loadout.inventory2 = buy.inventory2;
            colors.selectedButtonColor = colors.selectedButtonImageColor = yellow;
            colors.unselectedButtonColor = colors.unselectedButtonImageColor = colors.normalWeaponColor = Color.white;
            colors.lockedWeaponColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            // Its own cancel button (the scene's fill took a button of the controls).
            GameObject cancel = SceneBuilder.Child(buy.gameObject, "buttonCancel");
            cancel.AddComponent<Animator>();
            buy.buttonCancel = cancel.AddComponent<UI_ButtonController>();
            buy.buttonCancel.buttonType = UI_ButtonController.ButtonType.cancel;
            buy.inventory1.type = UI_WeaponInventoryItem.InventoryType.Primary;
            buy.inventory2.type = UI_WeaponInventoryItem.InventoryType.Secondary;
            // Each slot flashes its own icon.
            Object.DestroyImmediate(buy.inventory1.clickFader.gameObject);
            foreach (UI_WeaponInventoryItem slot in new[] { buy.inventory1, buy.inventory2 }) {
                slot.clickFader = Fader(slot.iconWeapon);
            }
            PrefabContainer catalogue = null;
            foreach (GameObject root in EngineLoop.Roots()) catalogue = catalogue ?? root.GetComponent<PrefabContainer>();
            foreach (WeaponController.WeaponPosition position in new[] { WeaponController.WeaponPosition.Primary, WeaponController.WeaponPosition.Secondary }) {
                UI_WeaponBuyGroup group = SceneBuilder.Child(buy.gameObject, "group" + position).AddComponent<UI_WeaponBuyGroup>();
                group.weaponInfoGroup = SceneBuilder.Child(buy.gameObject, "info" + position);
                GameObject tab = SceneBuilder.Child(buy.gameObject, "tab" + position);
                tab.AddComponent<Image>();
                tab.AddComponent<UI_Selectable>();
                UI_WeaponTypeItem type = tab.AddComponent<UI_WeaponTypeItem>();
                type.UI_weaponGroup = group;
                SceneBuilder.Fill(type, 2);
                type.text.text = position.ToString();
                group.SetSctive(position == WeaponController.WeaponPosition.Primary);
                foreach (PrefabContainer.WeaponContainer weapon in catalogue.weapons) {
                    if (weapon.weaponData.weaponType != position) continue;
                    GameObject infoTab = SceneBuilder.Child(group.weaponInfoGroup, "info" + weapon.weaponData.name);
                    infoTab.AddComponent<Image>();
                    infoTab.AddComponent<UI_Selectable>();
                    UI_WeaponInfoItem info = SceneBuilder.Child(infoTab, "panel").AddComponent<UI_WeaponInfoItem>();
                    info.weapon = weapon.weaponData.name;
                    SceneBuilder.Fill(info, 3);
                    Fader(info.imageLocked);
                    UI_WeaponInfoGet infoGet = infoTab.AddComponent<UI_WeaponInfoGet>();
                    infoGet.UI_weaponInfo = info;
                    infoGet.imageIcon = SceneBuilder.Child(infoTab, "imageIcon").AddComponent<Image>();

                    GameObject go = SceneBuilder.Child(group.gameObject, weapon.weaponData.name.ToString());
                    go.AddComponent<Image>();
                    go.AddComponent<Animator>();
                    go.AddComponent<UI_ButtonController>().isOnPointerUpOnly = true;
                    UI_WeaponBuyItem item = go.AddComponent<UI_WeaponBuyItem>();
                    item.weapon = weapon.weaponData.name;
                    item.wInfoButton = infoGet;
                    item.imageWeapon = SceneBuilder.Child(go, "imageWeapon").AddComponent<Image>();
                    item.imageWeapon.sprite = weapon.imageIcon;
                    item.imageLock = SceneBuilder.Child(go, "imageLock").AddComponent<Image>();
                    group.weaponItems.Add(item);
                }
            }
        }

        /// <summary>An icon that flashes from yellow back to white in half a second when clicked.</summary>
        private static UIclickFader Fader(Image icon)
        {
            UIclickFader fader = icon.gameObject.AddComponent<UIclickFader>();
            fader.listIcon = new[] { icon };
            fader.colorOnSet = yellow;
            fader.colorDefault = Color.white;
            fader.durationFade = 0.5f;
            return fader;
        }

        private static void Button(GameObject parent, string name, UnityAction action)
        {
            SceneBuilder.Child(parent, name).AddComponent<Button>().onClick.AddListener(action);
        }
    }
}
