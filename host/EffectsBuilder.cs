// The host's build of the effects, as a scene holds them: the impact controller with its three
// pooled impacts (concrete, metal, wood: particles and a sound, recycled after two seconds), the
// blood controller with the splat prefab it loads from Resources, each with its decal atlas, the
// dynamic-occlusion controller, and the project's layers for them. A match map adds a concrete wall
// between the dummy and the TR spawn, whose hits also spark, the camera's death and match-start
// states and colour fade, and the dummy's extrapolation; the player prefab gets its death sounds,
// its gun's hit effect and its reload and aim states. The Effects scene holds the testers: a camera whose
// clicks hit three walls (concrete, metal, wood) and a body before the concrete one, the player's
// view (CameraController) off to the side, from where a smoke occluder hides the wood wall, the
// ragdoll panel with its character and death camera, and the ragdoll impulse test, saved with its
// ragdoll on. Plain values; art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class EffectsBuilder
    {
        public static GameObject[] Build(string scene)
        {
            LayerMask.SetLayerName(8, "Occluder_Dynamic");
            LayerMask.SetLayerName(9, "BloodIgnoreLayer");
            List<GameObject> roots = new List<GameObject>();
            GameObject impacts = SceneBuilder.Root("BulletEffectsController", roots);
            impacts.AddComponent<FastDecalsAtlasRenderer>();
            BulletEffectsController bullets = impacts.AddComponent<BulletEffectsController>();
            bullets.concreteBImpact = Impact("concreteBImpact");
            bullets.metalBImpact = Impact("metalBImpact");
            bullets.woodBImpact = Impact("woodBImpact");

            GameObject splat = new GameObject("BloodSplat.sm.03");
            splat.SetActive(false);
            splat.AddComponent<BloodEffect>();
            splat.AddComponent<AutoRecycle>().delay = 3f;
            SceneBuilder.Child(splat, "drops").AddComponent<ParticleEmitter>();
            Resources.Register(splat.name, EngineLoop.Prefab(splat));
            GameObject blood = SceneBuilder.Root("BloodSplatterController", roots);
            blood.AddComponent<FastDecalsAtlasRenderer>();
            blood.AddComponent<BloodSplatterController>();
            SceneBuilder.Root("ControllerOcclusionDynamic", roots).AddComponent<ControllerOcclusionDynamic>();

            if (scene == "Effects") Testers(roots);
            else Match(roots);
            return roots.ToArray();
        }

        /// <summary>The player's death sounds, its gun's hit effect (gone after a second), and its reload and aim states.</summary>
        public static void Player(GameObject player)
        {
            player.AddComponent<PlayerSoundEffects>().deathSounds = new[] { AudioClip.Create("death1", 44100, 1, 44100, false), AudioClip.Create("death2", 44100, 1, 44100, false) };
            player.AddComponent<GunHit>().otherObjectHitEffect = SceneBuilder.Prefab("hitEffect", typeof(AutoDestroy));
            PlayerReloadBehaviuor reload = ScriptableObject.CreateInstance<PlayerReloadBehaviuor>();
            PlayerAimSBehaviour aim = ScriptableObject.CreateInstance<PlayerAimSBehaviour>();
            reload.curve = aim.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            RuntimeAnimatorController states = new RuntimeAnimatorController();
            states.AddState("Reload", 1f, reload).next = "Aim";
            states.AddState("Aim", float.PositiveInfinity, aim);
            player.AddComponent<Animator>().runtimeAnimatorController = states;
        }

        private static void Match(List<GameObject> roots)
        {
            GameObject wall = Box("wall", new Vector3(0f, 1.5f, 3f), new Vector3(10f, 3f, 0.2f), roots);
            wall.tag = "ConcreteMaterial";
            wall.AddComponent<BloodLayer>();
            wall.AddComponent<HitObject>().type = HitObject.Type.OTHER;
            foreach (GameObject root in EngineLoop.Roots()) {
                if (root.name == "Dummy") root.AddComponent<MovementInterpolator>();
                if (root.GetComponent<CameraController>() == null) continue;
                root.GetComponent<RespawnEffect>().blendCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
                RuntimeAnimatorController states = new RuntimeAnimatorController();
                states.AddState("DeathEffect", 2f, ScriptableObject.CreateInstance<DeathEffect>());
                states.AddState("MatchStartedEffect", 1.5f, ScriptableObject.CreateInstance<MatchStartedEffect>());
                root.GetComponent<Animator>().runtimeAnimatorController = states;
            }
        }

        private static void Testers(List<GameObject> roots)
        {
            GameObject camera = SceneBuilder.Root("Camera", roots);
            camera.transform.position = new Vector3(0f, 1.6f, -6f);
            camera.AddComponent<Camera>();
            camera.AddComponent<BulletEffectTester>();
            camera.AddComponent<BloodSplatTester>();
            Box("concreteWall", new Vector3(-2f, 1.5f, 0f), new Vector3(2f, 3f, 0.2f), roots).tag = "ConcreteMaterial";
            Box("metalWall", new Vector3(0f, 1.5f, 0f), new Vector3(2f, 3f, 0.2f), roots).tag = "MetalMaterial";
            Box("woodWall", new Vector3(2f, 1.5f, 0f), new Vector3(2f, 3f, 0.2f), roots).AddComponent<BulletEffect>().type = MaterialTypes.WOOD;
            foreach (GameObject wall in roots) if (wall.name.EndsWith("Wall")) wall.AddComponent<BloodLayer>();
            Box("body", new Vector3(-2.5f, 1.5f, -1.5f), new Vector3(0.5f, 1.8f, 0.2f), roots);
            GameObject view = SceneBuilder.Root("CameraController", roots);
            view.transform.position = new Vector3(6f, 1.6f, -6f);
            view.AddComponent<CameraController>();
            Box("smoke", new Vector3(5.1f, 1.6f, -4.5f), new Vector3(0.6f, 3f, 0.6f), roots).layer = 8;

            GameObject character = SceneBuilder.Root("ragdoll", roots);
            character.transform.position = new Vector3(10f, 0f, 0f);
            character.AddComponent<Animator>();
            CharacterRagdollDefinition ragdoll = character.AddComponent<CharacterRagdollDefinition>();
            foreach (string name in new[] { "hip", "spine", "head" }) {
                GameObject bone = SceneBuilder.Child(character, name);
                bone.transform.localPosition = Vector3.up * (1f + 0.4f * ragdoll.targetBones.Count);
                bone.AddComponent<Rigidbody>();
                ragdoll.targetBones.Add(bone);
            }
            character.AddComponent<BipPlaceHolder>().bones = ragdoll.targetBones.ConvertAll(b => b.transform).ToArray();
            character.AddComponent<RagdollController>().ragdoll = ragdoll;
            GameObject panel = SceneBuilder.Root("UI_testRagdoll", roots);
            UI_testRagdoll test = panel.AddComponent<UI_testRagdoll>();
            test.ragdollControl = character.GetComponent<RagdollController>();
            test.fallDirection = SceneBuilder.Child(panel, "fallDirection").transform;
            test.killer = SceneBuilder.Root("killer", roots).transform;
            test.killer.position = new Vector3(10f, 1.6f, -5f);
            GameObject deathCamera = SceneBuilder.Root("deathCamera", roots);
            deathCamera.AddComponent<Camera>();
            test.camOnDeath = deathCamera.AddComponent<CameraOnDeathEffect>();
            SceneBuilder.Child(panel, "buttonFall").AddComponent<Button>().onClick.AddListener(test.OnFallClicked);

            GameObject person = SceneBuilder.Root("PersonTest", roots);
            person.transform.position = new Vector3(-10f, 0f, 0f);
            person.AddComponent<Animator>();
            PersonTest personTest = person.AddComponent<PersonTest>();
            personTest.hip = SceneBuilder.Child(person, "hip");
            personTest.rBobies = new[] { SceneBuilder.Child(personTest.hip, "pelvis").AddComponent<Rigidbody>(), SceneBuilder.Child(personTest.hip, "chest").AddComponent<Rigidbody>() };
            personTest.targetBoneID = 1;
            personTest.force = 20f;
            personTest.isActiveRagdoll = true;
        }

        /// <summary>An impact: its particles, its sound, its configuration, recycled after two seconds.</summary>
        private static GameObject Impact(string name)
        {
            GameObject impact = SceneBuilder.Prefab(name, typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(AudioSource), typeof(BulletEffectSound), typeof(BulletEffectConfiguration), typeof(AutoRecycle));
            impact.GetComponent<AudioSource>().clip = AudioClip.Create(name, 22050, 1, 44100, false);
            return impact;
        }

        private static GameObject Box(string name, Vector3 position, Vector3 size, List<GameObject> roots)
        {
            GameObject go = SceneBuilder.Root(name, roots);
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }
    }
}
