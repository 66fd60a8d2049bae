// The host's build of a match map, as its scene holds it: the play menu (without the start menu's
// store) with the match's controls (the touch buttons and sliders shown on a phone, the weapon-slot
// panel on a desktop), the team cards and the respawn buttons, its menus hidden until shown; a spawn
// point per team, the ground and the flags (FlagBuilder); the grenades' registry beside the match;
// the player prefab that PhotonNetwork.Instantiate finds by name; the match type of the setting
// MATCH_TYPE. Plain values; art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class MatchBuilder
    {
        public static GameObject[] Build()
        {
            GameController match = null;
            foreach (GameObject root in EngineLoop.Roots()) match = match ?? root.GetComponent<GameController>();
            match.matchType = (MatchType)Enum.Parse(typeof(MatchType), Environment.GetEnvironmentVariable("MATCH_TYPE") ?? "TDM", true);
            match.playerPrefab = Player();

            List<GameObject> roots = new List<GameObject>(PlayMenuBuilder.Build(false));
            ChatBuilder.Build(roots[0].GetComponent<UI_PlayMenuController>());
            Menu(roots[0].GetComponent<UI_PlayMenuController>());
            StandingsBuilder.Build(match, roots[0].GetComponent<UI_PlayMenuController>(), roots[1].GetComponent<UI_WindwosManager>());
            roots.AddRange(FlagBuilder.Build(match, roots[0].GetComponent<UI_PlayMenuController>(), roots[1].GetComponent<UI_WindwosManager>()));
            SceneBuilder.Child(match.gameObject, "ControllerBehaviourGrenade").AddComponent<ControllerBehaviourGrenade>();
            GameObject ground = new GameObject("ground");
            ground.SetActive(false);
            BoxCollider floor = ground.AddComponent<BoxCollider>();
            floor.center = new Vector3(0f, -0.5f, 0f);
            floor.size = new Vector3(100f, 1f, 100f);
            roots.Add(ground);
            foreach (PlayerSide side in new[] { PlayerSide.CT, PlayerSide.TR }) {
                GameObject point = new GameObject("spawn" + side);
                point.SetActive(false);
                point.transform.position = new Vector3(0f, 0f, side == PlayerSide.CT ? -10f : 10f);
                point.transform.rotation = Quaternion.Euler(0f, side == PlayerSide.CT ? 0f : 180f, 0f);
                (side == PlayerSide.CT ? match.spawnPointsCT : match.spawnPointsTR).Add(point.transform);
                roots.Add(point);
            }
            return roots.ToArray();
        }

        /// <summary>
        /// The play menu as a match shows it; the start menu's is the same, as the range shows it.
        /// </summary>
        public static void Menu(UI_PlayMenuController menu)
        {
            // The player is given at run time; the scene holds none.
            UnityEngine.Object.DestroyImmediate(menu.UI_controls.pController.gameObject);
            // The menus' layers start hidden; the code enables them.
            foreach (UI_CanvasGroup layer in menu.GetComponent<UI_CanvasGroupController>().listCanvasGroup) {
                if (layer.canvasType == CanvasGroupType.Window) continue;
                layer.canvasGroup = layer.GetComponent<CanvasGroup>();
                layer.gameObject.SetActive(false);
            }
            // The store, coins and ads panels and the notification show when the code shows them.
            foreach (Component c in new Component[] { menu.storePanelCartrige, menu.infoPanel, menu.adsDialog, menu.UI_shortNotification }) c.gameObject.SetActive(false);
            Controls(menu.UI_controls);
            Teams(menu.UI_menuTeamSelect);
            HudBuilder.Build(menu);
            // The HUD's ammo counter and its slots of each team's players.
            SceneBuilder.Fill(SceneBuilder.Child(menu.UI_indicators.gameObject, "UI_indWeapon").AddComponent<UI_IndicatorWeapon>(), 3);
            UI_IndicatorPlayerActivityController activity = menu.UI_indicators.UI_IndicatorPlayerActivity;
            activity.UI_CT_indicatorPlayerActivityLabel = Slots(activity, "CT");
            activity.UI_TR_indicatorPlayerActivityLabel = Slots(activity, "TR");
            menu.UI_respawnMenu.buttonSelectWeapon.buttonType = UI_ButtonController.ButtonType.control1;
            menu.UI_respawnMenu.buttonRespawn.buttonType = UI_ButtonController.ButtonType.control2;
            foreach (UI_ButtonController button in menu.GetComponentsInChildren<UI_ButtonController>(true)) {
                button.waitTime = 0.2f;
                button.moveSpeed_relative = 0.2f;
                button.gameObject.AddComponent<UI_ButtonTrigger>().buttonController = button;
            }
        }

        /// <summary>
        /// The player: a head and a body that bullets hit, its state sent with its view, its effects,
        /// registered by name.
        /// </summary>
        private static GameObject Player()
        {
            GameObject player = new GameObject("Player");
            player.SetActive(false);
            PhotonView view = player.AddComponent<PhotonView>();
            PlayerController controller = player.AddComponent<PlayerController>();
            view.ObservedComponents.Add(player.AddComponent<PersonNetworkController>());
            GameObject head = Bone(controller, "head", BonesController.BoneType.HeadNeck, 1.6f);
            head.AddComponent<SphereCollider>().radius = 0.15f;
            controller.head = head.transform;
            Bone(controller, "body", BonesController.BoneType.ArmChest, 1f).AddComponent<BoxCollider>().size = new Vector3(0.5f, 1f, 0.3f);
            EffectsBuilder.Player(player);
            EngineLoop.Prefab(player);
            Resources.Register(player.name, player);
            return player;
        }

        private static GameObject Bone(PlayerController parent, string name, BonesController.BoneType type, float height)
        {
            GameObject go = SceneBuilder.Child(parent.gameObject, name);
            go.transform.localPosition = new Vector3(0f, height, 0f);
            BonesController bone = go.AddComponent<BonesController>();
            bone.parent = parent;
            bone.boneType = type;
            return go;
        }

        /// <summary>
        /// The touch controls, shown on a phone: fire, aim, crouch and stats buttons, the weapon
        /// slider (a tap reloads) and the grenade slider, the touch area; and the weapon-slot panel
        /// of the desktop keys.
        /// </summary>
        private static void Controls(UI_Controls controls)
        {
            controls.buttonFire.buttonType = controls.buttonFireLeft.buttonType = controls.buttonFireRight.buttonType = UI_ButtonController.ButtonType.fire;
            controls.buttonAim.buttonType = UI_ButtonController.ButtonType.aim;
            controls.buttonCrouch.buttonType = UI_ButtonController.ButtonType.crouch;
            // The stats button opens the buy menu, on a desktop too.
            controls.buttonStats.buttonType = UI_ButtonController.ButtonType.buy;
            // The left and right fire buttons show with the sniper scope only.
            controls.buttonFireLeft.gameObject.SetActive(false);
            controls.buttonFireRight.gameObject.SetActive(false);
            foreach (Component c in new Component[] { controls.buttonFire, controls.buttonAim, controls.buttonCrouch,
                controls.sliderChangeWeapon, controls.sliderSelectGrenade, controls.inputTouchScreen }) {
                controls.mobilePanels.Add(c.gameObject);
            }

            UI_SliderController weapons = controls.sliderChangeWeapon;
            Slider(weapons, UI_PMButtonType.Reload);
            weapons.wType.UI_arrows = new[] { SceneBuilder.Child(weapons.gameObject, "arrowLeft").AddComponent<Image>(), SceneBuilder.Child(weapons.gameObject, "arrowRight").AddComponent<Image>() };
            weapons.wType.UI_cartrigeMagazine = SceneBuilder.Child(weapons.gameObject, "cartrigeMagazine").AddComponent<Text>();
            weapons.wType.UI_cartrigeLeft = SceneBuilder.Child(weapons.gameObject, "cartrigeLeft").AddComponent<Text>();
            weapons.wType.UI_div = SceneBuilder.Child(weapons.gameObject, "div").AddComponent<Text>();
            GameObject slide = weapons.UI_sliderList.slideComponentPrefab;
            slide.AddComponent<Image>();
            slide.AddComponent<Animator>();
            slide.AddComponent<UI_SlideComponent>().slideSpeedCoeff = 2f;
            slide.SetActive(false);

            UI_SliderController grenades = controls.sliderSelectGrenade;
            Slider(grenades, UI_PMButtonType.GrenadeCancel);
            grenades.sliderType = UI_SliderController.SlideMenuType.GrenadeSelect;
            grenades.UI_grenadeSelectController.transform.SetParent(grenades.transform, false);
            GameObject row = grenades.UI_grenadeSelectController.itemPrefab;
            SceneBuilder.Fill(row.AddComponent<UI_GrenadeSelectItem>(), 3);
            row.SetActive(false);

            UI_ControlsPanelPC panel = SceneBuilder.Child(controls.gameObject, "controlsPanelPC").AddComponent<UI_ControlsPanelPC>();
            SceneBuilder.Fill(panel, 2);
            controls.desktopPanels.Add(panel.gameObject);
        }

        /// <summary>
        /// A slider takes the finger by its trigger; a swipe of a fifth of the screen's height, at
        /// least one height a second within 30 degrees, slides; a tap within 0.2 seconds is a click.
        /// </summary>
        private static void Slider(UI_SliderController slider, UI_PMButtonType onClick)
        {
            slider.onClickType = onClick;
            slider.waitTime = 0.2f;
            slider.thresholdSpeed = 1f;
            slider.thresholdAngle = 30f;
            slider.slideDist_rel = 0.2f;
            slider.fadingTime = 0.3f;
            slider.thresholdCoeffCurve_speed = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(10f, 1f));
            UI_ButtonTrigger trigger = slider.gameObject.AddComponent<UI_ButtonTrigger>();
            trigger.buttonType = UI_ButtonTrigger.ButtonType.Slider;
            trigger.sliderController = slider;
        }

        /// <summary>The two team cards, each with a slot per player of its side.</summary>
        private static void Teams(UI_MenuTeamSelect menu)
        {
            UI_TeamSelectItem ct = Card(menu, PlayerSide.CT);
            UI_TeamSelectItem tr = Card(menu, PlayerSide.TR);
            ct.itemOpps = tr;
            tr.itemOpps = ct;
            foreach (UI_TeamSelectItem card in new[] { ct, tr }) {
                SceneBuilder.Fill(card, 2);
                card.alphaEnabled = 1f;
                card.alphaDisabled = 0.5f;
                card.infoUpdateInterval = 0.5f;
                card.borderGO.SetActive(false);
                card.buttonGO.SetActive(false);
                card.loadAnimGO.SetActive(false);
            }
        }

        private static UI_TeamSelectItem Card(UI_MenuTeamSelect menu, PlayerSide side)
        {
            GameObject go = SceneBuilder.Child(menu.gameObject, side.ToString());
            go.AddComponent<CanvasGroup>();
            go.AddComponent<Image>();
            go.AddComponent<UI_Selectable>();
            UI_TeamSelectItem card = go.AddComponent<UI_TeamSelectItem>();
            card.side = side;
            card.UI_menuTeamSelect = menu;
            for (int i = 1; i <= GameController.playerCount; i++) {
                UI_TeamSelectPlayerItem item = SceneBuilder.Child(go, "player" + i).AddComponent<UI_TeamSelectPlayerItem>();
                SceneBuilder.Fill(item, 3);
                item.gameObject.SetActive(false);
                card.listPlayerItem.Add(item);
            }
            return card;
        }

        /// <summary>The HUD's eight slots of a team's players.</summary>
        private static UI_IndicatorPlayerActivityLabel[] Slots(Component parent, string side)
        {
            UI_IndicatorPlayerActivityLabel[] slots = new UI_IndicatorPlayerActivityLabel[8];
            for (int i = 0; i < slots.Length; i++) {
                slots[i] = SceneBuilder.Child(parent.gameObject, side + (i + 1)).AddComponent<UI_IndicatorPlayerActivityLabel>();
                SceneBuilder.Fill(slots[i], 3);
            }
            return slots;
        }
    }
}
