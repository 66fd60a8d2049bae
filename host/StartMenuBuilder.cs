// The host's build of the start menu's store, ads, sound and language objects, as the scene holds
// them: the inventory screen with its store panels (hidden until shown) and info panel, the timer
// manager that links both info panels and both cartridge panels, the managers, and the language
// buttons. Plain values.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the start menu's store, ads, sound and language objects as new root objects,
    /// collected in one list and returned to the caller. Each component is added and then filled
    /// through SceneBuilder.Fill, and its fields are read only after that call. The timer manager
    /// links the new inventory's panels with the ones the passed menu already holds. Store tiles
    /// are wired last, once every root exists, both under the new roots and under the menu.
    /// </summary>
    public static class StartMenuBuilder
    {
        public static GameObject[] Build(UI_PlayMenuController menu)
        {
            List<GameObject> roots = new List<GameObject>();
            GameObject inventory = SceneBuilder.Root("InventoryMenu", roots);
            InventoryMenuController controller = inventory.AddComponent<InventoryMenuController>();
            // Fill runs before any of the controller's fields are read, such as adsDialog further
            // down.
            SceneBuilder.Fill(controller, 0);
            StorePanelCoins coins = Add<StorePanelCoins>(inventory, "storePanelCoins");
            StorePanelCartriges cartriges = Add<StorePanelCartriges>(inventory, "storePanelCartriges");
            // videoPanelCartrige is read right after Add, so it must already be set by the Fill
            // call inside Add.
            cartriges.videoPanelCartrige.gameObject.AddComponent<UI_TimerlItem>();
            SceneBuilder.Fill(cartriges.videoPanelCartrige.GetComponent<UI_TimerlItem>(), 2);
            InfoPanel info = Add<InfoPanel>(inventory, "infoPanel");
            // The cast throws InvalidCastException if the menu's panel is a different
            // StorePanelController subtype.
            StorePanelCartriges menuPanel = (StorePanelCartriges)menu.storePanelCartrige;
            controller.storePanels.AddRange(new StorePanelController[] { coins, cartriges, menuPanel });
            coins.gameObject.SetActive(false);
            cartriges.gameObject.SetActive(false);
            controller.adsDialog.gameObject.SetActive(false);

            // Each field pairs the new inventory's panel with the menu's own, so both copies are
            // driven from one manager.
            TimerManager timer = SceneBuilder.Root("TimerManager", roots).AddComponent<TimerManager>();
            timer.infoPanel1 = info;
            timer.infoPanel2 = menu.infoPanel;
            timer.storePanel1 = cartriges;
            timer.storePanel2 = menuPanel;

            // Each manager type gets its own root, named after the type.
            foreach (System.Type type in new[] { typeof(InAppManager), typeof(AppoDealVideoAdsManager), typeof(VideoAdsManagerController),
                typeof(AdsEnableController), typeof(SoundStore), typeof(VideoAdsTestController) }) {
                SceneBuilder.Fill(SceneBuilder.Root(type.Name, roots).AddComponent(type), 0);
            }
            GameObject sound = SceneBuilder.Root("SoundManager", roots);
            sound.AddComponent<AudioListener>();
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            SceneBuilder.Fill(soundManager, 0);
            // The listener object is read after Fill, so it is whatever Fill set on the sound
            // manager.
            soundManager.audioListeners = new[] { new SoundManager.AudioListenerObject { obj = soundManager.currentListenerObj, sourceCount = 2 } };

            GameObject languages = SceneBuilder.Root("Languages", roots);
            foreach (string language in new[] { "English", "Russian" }) {
                GameObject go = new GameObject(language);
                go.transform.SetParent(languages.transform, false);
                I2.Loc.SetLanguage setLanguage = go.AddComponent<I2.Loc.SetLanguage>();
                setLanguage._Language = language;
                // setLanguage is declared inside the loop, so each button applies its own
                // language.
                go.AddComponent<Button>().onClick.AddListener(setLanguage.ApplyLanguage);
            }

            foreach (GameObject root in roots) {
                // Passing true includes inactive children, so the tiles of the store panels hidden
                // above are wired too.
                foreach (StorePanelItem item in root.GetComponentsInChildren<StorePanelItem>(true)) Wire(item);
            }
            foreach (StorePanelItem item in menu.GetComponentsInChildren<StorePanelItem>(true)) Wire(item);
            return roots.ToArray();
        }


        /// <summary>
        /// Creates a child under parent, keeping its local position, and fills the new component
        /// before returning it.
        /// </summary>
        private static T Add<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            T component = go.AddComponent<T>();
            SceneBuilder.Fill(component, 1);
            return component;
        }

        /// <summary>A store tile is a button that runs StorePanelItem.OnClick, as the scene wires it.</summary>
        private static void Wire(StorePanelItem item)
        {
            // An existing Button on the tile is reused; one is added only when the tile has none.
            Button button = item.GetComponent<Button>() ?? item.gameObject.AddComponent<Button>();
            button.onClick.AddListener(item.OnClick);
        }
    }
}
