// The host's build of the shooting range, as its scene holds it: the modules (tagged SHRModules)
// with the three lines, easy, middle and hard, one behind and above the other in front of the
// players, each with its start and end points, its target template (hidden; the line clones it)
// and its trigger behind the targets; the players to choose from, hidden until chosen; the range
// menu with its info panel, line prices, hit marker, coin drop and exit button. Plain values; art
// is blank.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class RangeBuilder
    {
        public static GameObject[] Build()
        {
            GameObject root = new GameObject("SHRModules");
            root.SetActive(false);
            root.tag = "SHRModules";
            SHRModules modules = root.AddComponent<SHRModules>();
            string[] names = { "lineEasy", "lineMiddle", "lineHard" };
            for (int i = 0; i < names.Length; i++) {
                modules.generatorList.Add(Line(root, names[i], i + 1, new Vector3(0f, 1.6f + 2f * i, 10f + 10f * i)));
            }
            for (int i = 1; i <= 2; i++) {
                GameObject player = SceneBuilder.Child(root, "player" + i);
                player.SetActive(false);
                PlayerController controller = player.AddComponent<PlayerController>();
                player.AddComponent<Animator>();
                controller.head = SceneBuilder.Child(player, "head").transform;
                controller.head.localPosition = new Vector3(0f, 1.6f, 0f);
                controller.gun = SceneBuilder.Child(controller.head.gameObject, "gun").AddComponent<Gun>();
                controller.gun.magazine = controller.gun.curCartrigeCount = 30;
                controller.gun.restCartrigeCount = 990;
                controller.gun.fireRate = 0.1f;
                modules.playersList.Add(controller);
            }

            GameObject menuObject = new GameObject("SHRMenu");
            menuObject.SetActive(false);
            menuObject.AddComponent<Canvas>();
            SHRMenuController menu = menuObject.AddComponent<SHRMenuController>();
            SceneBuilder.Fill(menu, 0);
            menu.cameraObj.AddComponent<Camera>();
            menu.infoPanel.textCartriges.gameObject.AddComponent<UI_SHRLeftCartrige>();
            menu.shrTarget.gameObject.AddComponent<Animator>();
            ((RectTransform)menu.shrTarget.transform).sizeDelta = new Vector2(200f, 200f);
            menu.shrTarget.dotPoint = (RectTransform)SceneBuilder.Child(menu.shrTarget.gameObject, "dotPoint").transform;
            menu.shrTarget.gameObject.SetActive(false);
            menu.coinDropPanel.gameObject.AddComponent<Animator>();
            menu.coinDropPanel.gameObject.SetActive(false);
            SceneBuilder.Child(menuObject, "buttonExit").AddComponent<Button>().onClick.AddListener(menu.OnExitClicked);
            return new[] { root, menuObject };
        }

        /// <summary>
        /// A line 20 wide centred on the point: a target (a panel with its rings) runs from left to
        /// right at the speed of its pool entry, one at a time, 1 to 2 seconds apart.
        /// </summary>
        private static SHRGenerator Line(GameObject parent, string name, int index, Vector3 centre)
        {
            GameObject line = SceneBuilder.Child(parent, name);
            SHRGenerator generator = line.AddComponent<SHRGenerator>();
            generator.lineIndex = index;
            generator.minTimeInterval = 1f;
            generator.maxTimeInterval = 2f;
            generator.startPoint = SceneBuilder.Child(line, "start").transform;
            generator.startPoint.position = centre + Vector3.right * -10f;
            generator.endPoint = SceneBuilder.Child(line, "end").transform;
            generator.endPoint.position = centre + Vector3.right * 10f;
            SHRTargetInfo info = line.AddComponent<SHRTargetInfo>();
            info.speed = 4f;
            info.heightOffset = 0.5f;
            info.speedCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
            generator.targetsPool.Add(info);

            GameObject target = SceneBuilder.Child(line, "target");
            target.SetActive(false);
            target.AddComponent<Animator>();
            target.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
            SHRTarget shrTarget = target.AddComponent<SHRTarget>();
            shrTarget.generator = generator;
            shrTarget.targetPanel = SceneBuilder.Child(target, "panel").transform;
            SHRTarget.SHREdgePoints points = shrTarget.edgepoints;
            points.center = Point(shrTarget.targetPanel, "center", Vector3.zero);
            points.aim1 = Point(shrTarget.targetPanel, "aim1", Vector3.right * 0.1f);
            points.aim2 = Point(shrTarget.targetPanel, "aim2", Vector3.right * 0.25f);
            points.aim3 = Point(shrTarget.targetPanel, "aim3", Vector3.right * 0.4f);
            points.edge1 = Point(shrTarget.targetPanel, "edge1", Vector3.up * 0.5f);
            points.edge2 = Point(shrTarget.targetPanel, "edge2", Vector3.down * 0.5f);
            points.edge3 = Point(shrTarget.targetPanel, "edge3", Vector3.right * -0.5f);
            points.edge4 = Point(shrTarget.targetPanel, "edge4", Vector3.right * 0.5f);
            generator.targetPrefab = target;

            GameObject trigger = SceneBuilder.Child(line, "trigger");
            trigger.transform.position = centre + Vector3.forward * 0.5f;
            trigger.AddComponent<BoxCollider>().size = new Vector3(20f, 2f, 0.1f);
            trigger.AddComponent<SHRTrigger>().lineNo = index;
            return generator;
        }

        private static Transform Point(Transform parent, string name, Vector3 localPosition)
        {
            Transform point = SceneBuilder.Child(parent.gameObject, name).transform;
            point.localPosition = localPosition;
            return point;
        }
    }
}
