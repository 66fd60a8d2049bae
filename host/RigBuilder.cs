// The host's build of the network test scene (NetworkControl_test), as its scene holds it: the
// test's object and the player rig's prefab that it spawns through PhotonNetwork.Instantiate,
// registered by name. The rig's root holds its modules and a view that sends the network module's
// data; its character holds the animator, whose switch and reload states send the animation events,
// and the bones; the right hand holds a rifle (slot 1) and a pistol (slot 2), each with its own
// animator, the grip its left hand takes and three sources for its shots; the rifle's magazine
// is mounted. Plain values; art is blank.
using UnityEngine;
using PlayerControl;

namespace Host
{
    public static class RigBuilder
    {
        public static GameObject[] Build()
        {
            GameObject test = new GameObject("NetworkControl_test");
            test.SetActive(false);
            test.AddComponent<NetworkControl_test>().characterGO = Rig();
            return new[] { test };
        }

        private static GameObject Rig()
        {
            GameObject rig = new GameObject("Character");
            rig.SetActive(false);
            PhotonView view = rig.AddComponent<PhotonView>();
            ControlModule control = rig.AddComponent<ControlModule>();
            rig.AddComponent<InputModule>();
            rig.AddComponent<AimModule>();
            rig.AddComponent<MovementModule>();
            InventoryModule inventory = rig.AddComponent<InventoryModule>();
            rig.AddComponent<WeaponControlModule>();
            view.ObservedComponents.Add(rig.AddComponent<NetworkModule>());
            control.cameraDefault = SceneBuilder.Child(rig, "cameraDefault");
            control.cameraDefault.AddComponent<Camera>();
            control.FPSCamera = SceneBuilder.Child(rig, "FPSCamera");
            control.FPSCamera.AddComponent<Camera>();

            GameObject character = control.character_GO = SceneBuilder.Child(rig, "character_GO");
            character.AddComponent<Animator>().runtimeAnimatorController = Body();
            BPHModule bones = character.AddComponent<BPHModule>();
            character.AddComponent<PlayerAnimatorStateTrace>();
            bones.LeftHand = SceneBuilder.Child(character, "LeftHand").transform;
            bones.RightHand = SceneBuilder.Child(character, "RightHand").transform;

            GunController rifle = Gun(bones.RightHand, "rifle", 21, 0.1f);
            RifleAnimatorEvents rifleEvents = rifle.gameObject.AddComponent<RifleAnimatorEvents>();
            rifleEvents.leftHand = bones.LeftHand;
            rifleEvents.magazinePrefab = SceneBuilder.Child(rifle.gameObject, "magazine");
            rifleEvents.magazinePrefab.AddComponent<MagazineController>();
            rifleEvents.magazinePrefab.AddComponent<Rigidbody>().isKinematic = true;
            GunController pistol = Gun(bones.RightHand, "pistol", 1, 0.25f);
            pistol.gameObject.AddComponent<PistolAnimatorEvents>();
            inventory.weaponSlot.AddRange(new Weaponry[] { rifle, pistol, null, null, null });

            EngineLoop.Prefab(rig);
            Resources.Register(rig.name, rig);
            return rig;
        }

        /// <summary>
        /// The character's states: a switch takes the new weapon at 0.25 s, a reload's events serve
        /// the rifle (the magazine to the hand, thrown, a new one placed) and the pistol (points 1 to
        /// 3); each state sets its bool back on entry.
        /// </summary>
        private static RuntimeAnimatorController Body()
        {
            RuntimeAnimatorController body = new RuntimeAnimatorController();
            body.AddState("ToSwitch", 0.5f, Reset("ToSwitch"));
            body.AddEvent("ToSwitch", 0f, "OnSwitchStarted", null);
            body.AddEvent("ToSwitch", 0.25f, "SwitchPoint", "started");
            body.AddEvent("ToSwitch", 0.4f, "SwitchPoint", "point1");
            body.AddState("ToReload", 1.5f, Reset("ToReload"));
            body.AddEvent("ToReload", 0f, "OnReloadStarted", null);
            body.AddEvent("ToReload", 0.3f, "ReloadPoint", "AttachMagazine");
            body.AddEvent("ToReload", 0.3f, "ReloadPoint", "point1");
            body.AddEvent("ToReload", 0.7f, "ReloadPoint", "ThrowMagazine");
            body.AddEvent("ToReload", 0.7f, "ReloadPoint", "point2");
            body.AddEvent("ToReload", 1.2f, "ReloadPoint", "PlaceMagazine");
            body.AddEvent("ToReload", 1.2f, "ReloadPoint", "point3");
            return body;
        }

        private static SetFalse Reset(string boolName)
        {
            SetFalse reset = ScriptableObject.CreateInstance<SetFalse>();
            reset.boolName = boolName;
            return reset;
        }

        /// <summary>A gun, off until equipped; its animator runs an idle state, so the IK pass reaches it.</summary>
        private static GunController Gun(Transform hand, string name, int weaponNO, float fireRate)
        {
            GameObject go = SceneBuilder.Child(hand.gameObject, name);
            go.SetActive(false);
            go.AddComponent<WeaponOffset>();
            RuntimeAnimatorController idle = new RuntimeAnimatorController { defaultState = "Idle" };
            idle.AddState("Idle", float.PositiveInfinity);
            go.AddComponent<Animator>().runtimeAnimatorController = idle;
            GunController gun = go.AddComponent<GunController>();
            gun.weaponInfo.weaponNO = weaponNO;
            gun.weaponInfo.name = name;
            gun.shootData.fireRate = fireRate;
            gun.isIKActive = true;
            gun.targetPos = SceneBuilder.Child(go, "grip").transform;
            gun.targetPos.localPosition = new Vector3(0f, -0.05f, 0.3f);
            gun.audioData.shootClip = AudioClip.Create("shot", 3528, 1, 44100, false);
            gun.audioData.audioSources = new AudioSource[3];
            for (int i = 0; i < 3; i++) gun.audioData.audioSources[i] = SceneBuilder.Child(go, "audio" + i).AddComponent<AudioSource>();
            return gun;
        }
    }
}
