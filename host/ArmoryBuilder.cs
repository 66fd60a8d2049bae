// The host's build of the start menu's armory, as the scene holds it: the armory with its case
// opener (both case models, the animators, a projector per weapon), the case menu and the gift
// panel; the start menu's screens with the mask inventory; the options panel with the quality
// menu. Plain values; the animators' states are the ones the code sets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the start menu's armory and its navigation screens in code, and returns their two
    /// root objects, both created inactive. Build takes its catalogue from the first scene root
    /// that holds a PrefabContainer. It uses that catalogue twice: once for the case opener's
    /// weapon projectors and once for the mask inventory's buttons. Each component is filled by
    /// SceneBuilder, then given its timings, animator states and click listeners. Objects that
    /// other code shows later are deactivated. Wire attaches a Button with a click handler to a
    /// named child.
    /// </summary>
    public static class ArmoryBuilder
    {
        public static GameObject[] Build()
        {
            PrefabContainer catalogue = null;
            // The ?? keeps the first PrefabContainer found among the roots and ignores any later
            // one; the projector and mask loops below both read this catalogue.
            foreach (GameObject root in EngineLoop.Roots()) catalogue = catalogue ?? root.GetComponent<PrefabContainer>();
            GameObject armory = new GameObject("Armory");
            armory.SetActive(false);
            ArmoryController controller = armory.AddComponent<ArmoryController>();
            SceneBuilder.Fill(controller, 0);
            controller.caseOpenMenu.fadeOutDuration = 1f;
            controller.caseOpenMenu.gameObject.SetActive(false);
            Button exit = SceneBuilder.Child(controller.caseOpenMenu.gameObject, "buttonExit").AddComponent<Button>();
            exit.onClick.AddListener(controller.caseOpenMenu.OnExitClicked);

            CaseOpeningObject opener = SceneBuilder.Child(armory, "caseOpener").AddComponent<CaseOpeningObject>();
            SceneBuilder.Fill(opener, 1);
            // Each of the three animators gets its own controller, holding a single two-second
            // ToStart state.
            foreach (Animator animator in new[] { opener.longCaseAnimator, opener.shortCaseAnimator, opener.cameraAnimator }) {
                animator.runtimeAnimatorController = new RuntimeAnimatorController();
                animator.runtimeAnimatorController.AddState("ToStart", 2f);
            }
            opener.longCase.gameObject.SetActive(false);
            opener.shortCase.gameObject.SetActive(false);
            opener.caseOpenStartTime = 0.5f;
            opener.cameraMotionStartTime = 1f;
            foreach (InventoryStoreData skin in catalogue.inventories) {
                // Negative weapon numbers are skipped, and so are numbers that already have a
                // projector, so skins of one weapon share a projector. For example, weaponNO
                // values -1, 3, 3 and 5 yield only projector3 and projector5.
                if (skin.weaponNO < 0 || opener.weaponProjectors.Exists(p => p.weaponNO == skin.weaponNO)) continue;
                GameObject projector = SceneBuilder.Child(opener.gameObject, "projector" + skin.weaponNO);
                projector.SetActive(false);
                opener.weaponProjectors.Add(new CaseOpeningObject.WeaponProjector { projectorGO = projector, weaponNO = skin.weaponNO });
            }

            UI_GiftDropPanel gift = controller.giftDropPanel;
            gift.timeDuration = 3f;
            // Passing false as worldPositionStays keeps each logo's and each title's local
            // transform unchanged under its new parent.
            foreach (GameObject logo in new[] { gift.caseProLogo, gift.caseArmyLogo, gift.caseRebelsLogo, gift.caseMercLogo }) logo.transform.SetParent(gift.panelCase.transform, false);
            gift.titleCase.transform.SetParent(gift.panelTextCase.transform, false);
            gift.titleCoin.transform.SetParent(gift.panelTextCoin.transform, false);
            gift.titleCartrige.transform.SetParent(gift.panelTextCartrige.transform, false);
            gift.panelText.AddComponent<CanvasGroup>();
            gift.panelImage.AddComponent<CanvasGroup>();
            Animator drop = gift.gameObject.AddComponent<Animator>();
            // The gift panel's animator starts in Drop, a one-second state whose event at half a
            // second calls OnItemDropEvent.
            drop.runtimeAnimatorController = new RuntimeAnimatorController { defaultState = "Drop" };
            drop.runtimeAnimatorController.AddState("Drop", 1f);
            drop.runtimeAnimatorController.AddEvent("Drop", 0.5f, "OnItemDropEvent", null);
            gift.gameObject.SetActive(false);

            GameObject navigation = new GameObject("StartMenuNavigation");
            navigation.SetActive(false);
            StartMenuNavigation screens = navigation.AddComponent<StartMenuNavigation>();
            SceneBuilder.Fill(screens, 0);
            UI_InventoryMenu masks = SceneBuilder.Child(screens.inventory, "masks").AddComponent<UI_InventoryMenu>();
            SceneBuilder.Fill(masks, 1);
            // The buy button and the equipped-mask button get their listeners first and are then
            // deactivated.
            masks.buttonBuyGO.AddComponent<Button>().onClick.AddListener(masks.BuySelected);
            masks.buttonBuyGO.SetActive(false);
            masks.equippedMask.gameObject.AddComponent<Button>().onClick.AddListener(masks.equippedMask.OnCancel);
            masks.equippedMask.gameObject.SetActive(false);
            foreach (PrefabContainer.MaskItem mask in catalogue.masks) {
                // The loop creates one item per catalogue mask, named by its mask number. Its
                // selected colour is the same yellow that the quality menu uses.
                UI_MaskItem item = SceneBuilder.Child(masks.gameObject, "mask" + mask.maskNO).AddComponent<UI_MaskItem>();
                SceneBuilder.Fill(item, 2);
                item.maskNO = mask.maskNO;
                item.colorSelected = new Color(1f, 0.8f, 0f, 1f);
                item.colorUnselected = Color.white;
                item.gameObject.AddComponent<Button>().onClick.AddListener(item.OnSelect);
            }
            screens.inventory.SetActive(false);

            GameObject options = SceneBuilder.Child(navigation, "options");
            options.SetActive(false);
            UI_OptionsPanel panel = options.AddComponent<UI_OptionsPanel>();
            panel.backMenu = screens.startMenu;
            SceneBuilder.Fill(panel, 0);
            // The lambdas discard the edited text and the slider value, because the panel's
            // handlers are called without arguments.
            panel.inputName.onEndEdit.AddListener(text => panel.OnNameChanged());
            panel.sliderSensiv.onValueChanged.AddListener(value => panel.OnSensivityChanged());
            QualityMenu quality = SceneBuilder.Child(options, "qualityMenu").AddComponent<QualityMenu>();
            SceneBuilder.Fill(quality, 1);
            quality.selectedColor = new Color(1f, 0.8f, 0f, 1f);
            quality.uiElement.AddComponent<Image>();
            quality.uiElement.AddComponent<Button>();
            SceneBuilder.Child(quality.uiElement, "Text").AddComponent<Text>();
            SceneBuilder.Child(options, "buttonBack").AddComponent<Button>().onClick.AddListener(panel.OnHide);

            Wire(screens.startMenu, "buttonInventory", () => screens.OpenMenu(screens.inventory));
            // Options hides the start menu itself and then shows the panel. Inventory and back
            // switch screens through screens.OpenMenu instead.
            Wire(screens.startMenu, "buttonOptions", () => { screens.startMenu.SetActive(false); panel.Show(); });
            Wire(screens.inventory, "buttonBack", () => screens.OpenMenu(screens.startMenu));
            // The caller receives the two roots in order: the armory first, then the navigation.
            return new[] { armory, navigation };
        }


        private static void Wire(GameObject parent, string name, UnityEngine.Events.UnityAction action)
        {
            SceneBuilder.Child(parent, name).AddComponent<Button>().onClick.AddListener(action);
        }
    }
}
