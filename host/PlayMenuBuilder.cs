// The host's build of the play menu, as the start menu scene holds it: the hub with its panels,
// the windows under the window manager (a canvas of its own), one canvas layer per CanvasGroupType, and the dialog
// buttons. These are the scene's data, which the project doesn't have; the values are plain.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public static class PlayMenuBuilder
    {
        /// <summary>Layer, priority (a smaller number outranks a larger), whether it hides the layers below.</summary>
        private static readonly object[][] layers =
        {
            new object[] { CanvasGroupType.Dialog, 1, true },
            new object[] { CanvasGroupType.PauseMenu, 2, true },
            new object[] { CanvasGroupType.TeamSelectMenu, 3, true },
            new object[] { CanvasGroupType.WeaponSelectMenu, 3, true },
            new object[] { CanvasGroupType.RespawnMenu, 4, false },
            new object[] { CanvasGroupType.PlayerStats, 4, false },
            new object[] { CanvasGroupType.FriendsWait, 5, false },
            new object[] { CanvasGroupType.ChatLog, 5, false },
            new object[] { CanvasGroupType.MatchLog, 5, false },
            new object[] { CanvasGroupType.Hints, 5, false },
            new object[] { CanvasGroupType.Window, UI_WindwosManager.DEFAULT_PRIORITY, false },
        };

        /// <summary>Window, slot, rank: windows of one slot queue behind a higher rank.</summary>
        private static readonly object[][] windows =
        {
            new object[] { "dialogDefault1", UI_Window.SlotType.Middle, 5 },
            new object[] { "dialogDefault2", UI_Window.SlotType.Middle, 5 },
            new object[] { "dialogDefault3", UI_Window.SlotType.Middle, 5 },
            new object[] { "panelTeamWinner", UI_Window.SlotType.Middle, 1 },
            new object[] { "panelUntouch", UI_Window.SlotType.Middle, 2 },
            new object[] { "panelRank", UI_Window.SlotType.Upper, 3 },
            new object[] { "textNotification", UI_Window.SlotType.Upper, 1 },
            new object[] { "textWarning", UI_Window.SlotType.Upper, 2 },
        };

        /// <summary>
        /// The play menu and the window manager, as two roots, in that order, then the start menu's
        /// objects if asked. A play menu kept from the last scene gives way to this one.
        /// </summary>
        public static GameObject[] Build(bool startMenu = true)
        {
            if (UI_PlayMenuController.instance != null) Object.DestroyImmediate(UI_PlayMenuController.instance.gameObject);
            GameObject root = new GameObject("PlayMenu");
            root.SetActive(false);
            root.AddComponent<Canvas>();
            UI_CanvasGroupController layersController = root.AddComponent<UI_CanvasGroupController>();
            UI_PlayMenuController menu = root.AddComponent<UI_PlayMenuController>();
            GameObject store = new GameObject("storePanelCartrige");
            store.transform.SetParent(root.transform, false);
            menu.storePanelCartrige = store.AddComponent<StorePanelCartriges>();
            SceneBuilder.Fill(menu.storePanelCartrige, 1);
            store.GetComponent<StorePanelCartriges>().videoPanelCartrige.gameObject.AddComponent<UI_TimerlItem>();
            SceneBuilder.Fill(menu, 0);
            menu.UI_aim.aimT = new GameObject[4];
            for (int i = 0; i < 4; i++) {
                menu.UI_aim.aimT[i] = new GameObject("aim" + i);
                menu.UI_aim.aimT[i].transform.SetParent(menu.UI_aim.transform, false);
            }

            // The windows have a canvas of their own, so they show on the start menu too.
            GameObject managerObject = new GameObject("UI_WindwosManager");
            managerObject.SetActive(false);
            managerObject.AddComponent<Canvas>();
            managerObject.AddComponent<CanvasGroup>();
            managerObject.AddComponent<UI_CanvasGroup>().canvasType = CanvasGroupType.Window;
            UI_WindwosManager manager = managerObject.AddComponent<UI_WindwosManager>();
            SceneBuilder.Fill(manager, 0);
            foreach (object[] w in windows) {
                UI_Window window = (UI_Window)typeof(UI_WindwosManager).GetField((string)w[0]).GetValue(manager);
                window.slotType = (UI_Window.SlotType)w[1];
                window.rank = (int)w[2];
            }
            foreach (UI_Dialog dialog in new[] { manager.dialogDefault1, manager.dialogDefault2, manager.dialogDefault3 }) {
                dialog.buttons.Add(DialogButton(dialog, "OK", UI_ButtonController.ButtonType.OK));
                dialog.buttons.Add(DialogButton(dialog, "Cancel", UI_ButtonController.ButtonType.cancel));
            }

            Dictionary<CanvasGroupType, Component> owners = new Dictionary<CanvasGroupType, Component>
            {
                { CanvasGroupType.Window, manager },
                { CanvasGroupType.PauseMenu, menu.pauseMenu },
                { CanvasGroupType.TeamSelectMenu, menu.UI_menuTeamSelect },
                { CanvasGroupType.WeaponSelectMenu, menu.UI_weaponBuy },
                { CanvasGroupType.RespawnMenu, menu.UI_respawnMenu },
                { CanvasGroupType.PlayerStats, menu.playerStats },
                { CanvasGroupType.FriendsWait, menu.panelFrindsWait },
                { CanvasGroupType.MatchLog, menu.UI_matchLog },
            };
            foreach (object[] l in layers) {
                CanvasGroupType type = (CanvasGroupType)l[0];
                Component owner;
                GameObject go;
                if (owners.TryGetValue(type, out owner)) {
                    go = owner.gameObject;
                } else {
                    go = new GameObject(type.ToString());
                    go.transform.SetParent(root.transform, false);
                }
                if (go.GetComponent<CanvasGroup>() == null) go.AddComponent<CanvasGroup>();
                UI_CanvasGroup layer = go.GetComponent<UI_CanvasGroup>() ?? go.AddComponent<UI_CanvasGroup>();
                layer.canvasType = type;
                layer.priority = (int)l[1];
                layer.diableLessPriority = (bool)l[2];
                layer.enabledAlpha = 1f;
                layer.disableGO = true;
                layersController.listCanvasGroup.Add(layer);
            }
            foreach (UI_ButtonController button in root.GetComponentsInChildren<UI_ButtonController>(true)) {
                if (button.GetComponent<Animator>() == null) button.gameObject.AddComponent<Animator>();
            }
            List<GameObject> roots = new List<GameObject> { root, managerObject };
            if (startMenu) {
                // The match's play menu, which the range shows; the start menu holds no match: its
                // match controller is off, so the range starts none, and has no vote for a next map.
                MatchBuilder.Menu(menu);
                menu.GC.enabled = false;
                Object.DestroyImmediate(menu.GC.selectNextMap.gameObject);
                roots.AddRange(StartMenuBuilder.Build(menu));
            }
            return roots.ToArray();
        }

        private static UI_ButtonController DialogButton(UI_Dialog dialog, string name, UI_ButtonController.ButtonType type)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(dialog.transform, false);
            go.AddComponent<Animator>();
            UI_ButtonController button = go.AddComponent<UI_ButtonController>();
            button.buttonType = type;
            button.isOnPointerUpOnly = true;
            SceneBuilder.Fill(button, 0);
            button.text.text = name;
            return button;
        }
    }
}
