// The host's scene builder: it plays the part of Unity's scene files, which this project doesn't
// have. Each scene is a list of root objects with the game's components, named by type so that a
// class not yet in the build is left out. Unset serialized references are filled the way a scene
// file would fill them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static class SceneBuilder
    {
        private static readonly Assembly game = typeof(ApplicationController).Assembly;
        private static readonly Assembly[] assemblies = { game, typeof(GoogleAnalyticsV4).Assembly, typeof(Canvas).Assembly };

        /// <summary>Root objects of each scene: object name, then the component types it holds.</summary>
        private static readonly Dictionary<string, string[][]> scenes = new Dictionary<string, string[][]>
        {
            { "Armory", new[] {
                new[] { "ApplicationController", "ApplicationController" },
                new[] { "MainThreadExecutor", "MainThreadExecutor" },
                new[] { "GameServicesProvider", "GameServicesProvider" },
                new[] { "GoogleAnalyticsV4", "GoogleAnalyticsV4" },
                new[] { "StatisticsManager", "StatisticsManager" },
                new[] { "ExceptionTracker", "ExceptionTracker" },
                new[] { "ManagerStatistics", "ManagerStatistics" },
                new[] { "PlayerDataIO", "PlayerDataIO" },
                new[] { "GameConfigService", "GameConfigService" },
                new[] { "ProfileManager", "ProfileManager" },
                new[] { "DataLoadService", "DataLoadService" },
                new[] { "DataSaveService", "DataSaveService" },
                new[] { "AuthenticateManager", "AuthenticateManager" },
                new[] { "CountryCodeHelper", "CountryCodeHelper" },
                new[] { "CheckForUpdates", "CheckForUpdates" },
                new[] { "LinkAccountToGameServices", "LinkAccountToGameServices" },
                new[] { "TestClearSessionToken", "TestClearSessionToken" },
                new[] { "ObbDownloader", "ObbDownloader" },
                new[] { "SharePanel", "SocialController" },
                new[] { "Dialogs", "Canvas", "Dialogs" },
                new[] { "Camera", "Camera", "Blur", "CameraController" },
                new[] { "PrefabContainer", "PrefabContainer" },
                new[] { "PlayMenu" },
                new[] { "ManagerNotification", "ManagerNotification" },
                new[] { "ManagerProfile", "ManagerProfile" },
                new[] { "ShootingRangeController", "ShootingRangeController" },
                new[] { "SHRManager", "SHRManager" },
                new[] { "QualityManager", "QualityManager" },
                new[] { "Armory" },
            } },
            // A match map: the match, its camera, then the play menu, spawn points and player (MatchBuilder),
            // then its effects (EffectsBuilder).
            { "Harbor", new[] {
                new[] { "ApplicationController", "ApplicationController" },
                // The profile, as the start menu loads it: the player's name, rank and skins.
                new[] { "MainThreadExecutor", "MainThreadExecutor" },
                new[] { "GameServicesProvider", "GameServicesProvider" },
                new[] { "GoogleAnalyticsV4", "GoogleAnalyticsV4" },
                new[] { "StatisticsManager", "StatisticsManager" },
                new[] { "PlayerDataIO", "PlayerDataIO" },
                new[] { "GameConfigService", "GameConfigService" },
                new[] { "ProfileManager", "ProfileManager" },
                new[] { "DataLoadService", "DataLoadService" },
                new[] { "AuthenticateManager", "AuthenticateManager" },
                new[] { "Dialogs", "Canvas", "Dialogs" },
                new[] { "ManagerNotification", "ManagerNotification" },
                new[] { "ManagerStatistics", "ManagerStatistics" },
                new[] { "PrefabContainer", "PrefabContainer" },
                new[] { "ManagerProfile", "ManagerProfile" },
                new[] { "GameController", "GameController", "GCChannel", "PhotonView" },
                new[] { "ManagerChat", "ManagerChat" },
                new[] { "GeneratorController", "GeneratorController" },
                new[] { "Camera", "Camera", "Blur", "CameraController", "AmplifyColorEffect", "RespawnEffect", "Animator", "CameraPlayerEffects", "BlurEffect", "CameraBlur" },
                new[] { "ControllerPlayerMatchInfo", "ControllerPlayerMatchInfo" },
                new[] { "Match" },
                new[] { "Effects" },
                new[] { "OcclusionSettingControl", "OcclusionSettingControl", "SimpleMeshCombineMaster" },
                new[] { "OcclusionPlayControl", "OcclusionPlayControl" },
                new[] { "Occlusion" },
            } },
            // The effects' testers: impacts, blood and ragdolls, with the controllers (EffectsBuilder).
            { "Effects", new[] {
                new[] { "ApplicationController", "ApplicationController" },
                new[] { "Effects" },
            } },
            // The occlusion bake panel, the map's occlusion and mesh merge, and the debug screens (OcclusionBuilder).
            { "Tools", new[] {
                new[] { "ApplicationController", "ApplicationController" },
                new[] { "GoogleAnalyticsV4", "GoogleAnalyticsV4" },
                new[] { "StatisticsManager", "StatisticsManager" },
                new[] { "OcclusionSettingControl", "OcclusionSettingControl", "SimpleMeshCombineMaster" },
                new[] { "OcclusionPlayControl", "OcclusionPlayControl" },
                new[] { "OcclusionDataControl", "OcclusionDataControl", "OcclusionModule" },
                new[] { "OcclusionBake", "Canvas", "OcclusionBakeUI", "OcclusionBaking" },
                new[] { "FPSCounter", "FPSCounter" },
                new[] { "FPSExamplePerformanceBreakdown", "FPSGraphC", "FPSExamplePerformanceBreakdown" },
                new[] { "buttonTest", "buttonTest" },
                new[] { "Occlusion" },
            } },
            // The shooting range: its modules with the lines, players and triggers, and its menu (RangeBuilder).
            { "ShootingRange", new[] {
                new[] { "Range" },
            } },
            // The network test: it connects, joins testRoom and spawns the player rig (RigBuilder).
            { "NetworkControl_test", new[] {
                new[] { "Rig" },
            } },
        };

        /// <summary>Roots that a builder of their own makes, given the scene's name.</summary>
        private static readonly Dictionary<string, Func<string, GameObject[]>> builders = new Dictionary<string, Func<string, GameObject[]>>
        {
            { "PlayMenu", scene => PlayMenuBuilder.Build() },
            { "Armory", scene => ArmoryBuilder.Build() },
            { "Match", scene => MatchBuilder.Build() },
            { "Effects", scene => EffectsBuilder.Build(scene) },
            { "Range", scene => RangeBuilder.Build() },
            { "Occlusion", scene => OcclusionBuilder.Build(scene) },
            { "Rig", scene => RigBuilder.Build() },
        };

        /// <summary>
        /// Roots of the start menu that the shooting range runs on, the play menu's camera among
        /// them: they outlive the load into the range, as the game keeps them; any other scene is
        /// built without them.
        /// </summary>
        private static readonly string[] kept = { "ApplicationController", "PlayerDataIO", "GameConfigService", "ProfileManager", "Dialogs", "Camera",
            "ShootingRangeController", "SHRManager", "StartMenuNavigation", "AppoDealVideoAdsManager", "VideoAdsManagerController" };

        /// <summary>Buttons of each scene wired to a handler, as a scene file wires onClick: button path, Component.Method.</summary>
        private static readonly Dictionary<string, string[][]> wiring = new Dictionary<string, string[][]>
        {
            { "Armory", new[] {
                new[] { "LinkAccountToGameServices/signInButton", "LinkAccountToGameServices.GameServicesSignIn" },
                new[] { "SharePanel/btnShareFB", "SocialController.OnBtnShareFBClick" },
                new[] { "SharePanel/btnShareVK", "SocialController.OnBtnShareVKClick" },
            } },
        };

        public static void Install()
        {
            EngineLoop.SceneBuilder = Build;
            // A second match map, laid out as the first, for the vote of the next map.
            scenes["Depot"] = scenes["Harbor"];
        }

        public static void Build(string scene)
        {
            string[][] roots;
            if (!scenes.TryGetValue(scene, out roots)) {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded: the host doesn't build it.");
                return;
            }
            foreach (GameObject go in EngineLoop.Roots()) {
                if (scene != "ShootingRange" && Array.IndexOf(kept, go.name) >= 0) UnityEngine.Object.DestroyImmediate(go);
            }
            List<GameObject> built = new List<GameObject>();
            foreach (string[] root in roots) {
                Func<string, GameObject[]> builder;
                if (builders.TryGetValue(root[0], out builder)) {
                    built.AddRange(builder(scene));
                    continue;
                }
                GameObject go = new GameObject(root[0]);
                go.SetActive(false);
                for (int i = 1; i < root.Length; i++) {
                    Type type = Find(root[i]);
                    if (type != null) LoadData(go.AddComponent(type));
                }
                if (go.GetComponents<MonoBehaviour>().Length == 0) UnityEngine.Object.DestroyImmediate(go);
                else built.Add(go);
            }
            foreach (GameObject go in built) {
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Fill(mb, 0);
            }
            string[][] wires;
            if (wiring.TryGetValue(scene, out wires)) {
                foreach (string[] wire in wires) Wire(wire[0], wire[1]);
            }
            foreach (GameObject go in built) {
                if (Array.IndexOf(kept, go.name) >= 0) UnityEngine.Object.DontDestroyOnLoad(go);
                go.SetActive(true);
            }
        }

        /// <summary>
        /// The values a scene file gives a component (a catalogue, ranks), kept in Data/ of the
        /// game as Type.json; the prefabs they name are blank placeholders.
        /// </summary>
        public static void LoadData(Component c)
        {
            string path = System.IO.Path.Combine(AppContext.BaseDirectory, "Data", c.GetType().Name + ".json");
            if (System.IO.File.Exists(path)) JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(path), c);
            PrefabContainer container = c as PrefabContainer;
            if (container == null) return;
            // A gun's prefab carries its Gun, a grenade's its Grenade of the kind its number says (HE,
            // flash, smoke from 51); the icons are blank sprites named after what they show.
            foreach (PrefabContainer.WeaponContainer weapon in container.weapons) {
                weapon.prefab = weapon.weaponData.weaponType == WeaponController.WeaponPosition.Grenade ? Prefab(weapon.name, typeof(Grenade)) : Prefab(weapon.name, typeof(Gun));
                if (weapon.prefab.GetComponent<Grenade>() != null) weapon.prefab.GetComponent<Grenade>().grenadeType = (Grenade.GrenadeType)(weapon.weaponNO - (int)WeaponData.Name.HEGrenade);
                weapon.imageIcon = weapon.imageIconColored = new Sprite { name = weapon.name };
            }
            foreach (InventoryStoreData skin in container.inventories) skin.image = new Sprite { name = skin.name };
        }

        /// <summary>A prefab: an object off the scene that Instantiate copies, with the components given.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            foreach (Type t in components) go.AddComponent(t);
            return EngineLoop.Prefab(go);
        }

        private static void Wire(string path, string handler)
        {
            string[] names = path.Split('/');
            GameObject root = null;
            foreach (GameObject go in EngineLoop.Roots()) if (go.name == names[0]) root = go;
            if (root == null) return;
            Transform t = root.transform.Find(string.Join("/", names, 1, names.Length - 1));
            string[] target = handler.Split('.');
            Component component = t == null ? null : Existing(Find(target[0]));
            if (component == null) return;
            UnityEngine.UI.Button button = t.GetComponent<UnityEngine.UI.Button>() ?? t.gameObject.AddComponent<UnityEngine.UI.Button>();
            MethodInfo method = component.GetType().GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            button.onClick.AddListener(() => method.Invoke(component, null));
        }

        /// <summary>A game class, a plugin's class or an engine class, by name.</summary>
        private static Type Find(string name)
        {
            foreach (Assembly a in assemblies) {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>
        /// A GameObject field gets a new child named after the field; a component field gets the
        /// component on the same object, or the game class the scene already holds (a singleton
        /// anywhere, another class in the same tree, unless the object has several fields of that
        /// type), or a new child with that component, recursively.
        /// </summary>
        public static void Fill(Component c, int depth)
        {
            if (depth > 4) return;
            for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(GameObject)) {
                        f.SetValue(c, Child(c, f.Name).gameObject);
                    } else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract) {
                        Component existing = c.GetComponent(ft);
                        if (existing == null && ft.Assembly == game && !Several(c.GetType(), ft)) existing = Existing(ft, c.transform.root);
                        if (existing == null) {
                            existing = Child(c, f.Name).gameObject.AddComponent(ft);
                            // A button comes with its label, as Unity's does.
                            if (existing.GetComponent<UnityEngine.UI.Button>() != null) Child(existing, "Text").gameObject.AddComponent<UnityEngine.UI.Text>();
                            Fill(existing, depth + 1);
                        }
                        f.SetValue(c, existing);
                    }
                }
            }
        }

        /// <summary>A new object under the parent, as the builders make a scene's objects.</summary>
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A new root object of the scene, inactive until the scene is built.</summary>
        public static GameObject Root(string name, List<GameObject> roots)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        private static Transform Child(Component parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child.transform;
        }

        /// <summary>Several fields of one type (pack1, pack2...) point at distinct objects.</summary>
        private static bool Several(Type owner, Type fieldType)
        {
            int count = 0;
            for (Type t = owner; t != null && t.Assembly == game; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.FieldType == fieldType) count++;
                }
            }
            return count > 1;
        }

        private static Component Existing(Type type)
        {
            return Existing(type, null);
        }

        /// <summary>
        /// The scene's one instance of a singleton class; of another class, the one in the same
        /// tree (the root given), as a panel's widgets share their parts.
        /// </summary>
        private static Component Existing(Type type, Transform root)
        {
            if (type == null) return null;
            bool singleton = root == null || type.GetField("instance", BindingFlags.Static | BindingFlags.Public) != null
                || type.GetField("Instance", BindingFlags.Static | BindingFlags.Public) != null || type.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy) != null;
            foreach (GameObject go in EngineLoop.AllObjects()) {
                Component c = go.GetComponent(type);
                if (c != null && (singleton || go.transform.root == root)) return c;
            }
            return null;
        }
    }
}
