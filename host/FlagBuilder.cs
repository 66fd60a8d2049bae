// The host's build of a match map's flags, as the scene holds them: each team's home five metres
// ahead of its spawn point (a placeholder tagged FlagPlaceHolderCT or FlagPlaceHolderTR, the flag's
// spot a metre up) on its platform, shown in a flag match only; the flags' controller beside the
// match with the two flag prefabs and their trigger radius; the HUD's flag panel and the flag
// notice's window with a +5 of its own. Flags and homes kept from the last map give way to this
// one's at the end of its first frame, once its ApplicationController logs their going. Plain
// values; art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class FlagBuilder
    {
        public static GameObject[] Build(GameController match, UI_PlayMenuController menu, UI_WindwosManager windows)
        {
            foreach (GameObject root in EngineLoop.Roots()) {
                if (root.GetComponent<FlagController>() != null || root.GetComponent<FlagPlaceHolder>() != null) Object.Destroy(root);
            }
            List<GameObject> roots = new List<GameObject>();
            GameObject controller = new GameObject("ControllerFlag");
            controller.transform.SetParent(match.transform, false);
            ControllerFlag flags = controller.AddComponent<ControllerFlag>();
            foreach (PlayerSide side in new[] { PlayerSide.CT, PlayerSide.TR }) {
                Vector3 home = new Vector3(0f, 0f, side == PlayerSide.CT ? -5f : 5f);
                GameObject holder = new GameObject("FlagPlaceHolder" + side);
                holder.SetActive(false);
                holder.tag = "FlagPlaceHolder" + side;
                holder.transform.position = home;
                FlagPlaceHolder placeHolder = holder.AddComponent<FlagPlaceHolder>();
                placeHolder.flagPlaceHolder_transform = SceneBuilder.Child(holder, "flagPlaceHolder_transform").transform;
                placeHolder.flagPlaceHolder_transform.localPosition = Vector3.up;
                GameObject platform = new GameObject("FlagPlatform" + side);
                platform.SetActive(false);
                platform.transform.position = home;
                platform.AddComponent<FlagPlatform>();
                roots.Add(holder);
                roots.Add(platform);

                GameObject flag = SceneBuilder.Prefab(side == PlayerSide.CT ? "ctFlag" : "trFlag", typeof(FlagController));
                flag.GetComponent<FlagController>().radiusTrigger = 2f;
                if (side == PlayerSide.CT) flags.ctFlagPrefab = flag; else flags.trFlagPrefab = flag;
            }

            UI_FlagPanel panel = menu.UI_indicatorsMatchInfo.flagPanel.AddComponent<UI_FlagPanel>();
            SceneBuilder.Fill(panel, 1);
            // The notice in the middle slot, over the spawn protection; its +5 half a second in.
            UI_FlagInfoPanel notice = windows.panelFlagInfo;
            notice.slotType = UI_Window.SlotType.Middle;
            notice.rank = 3;
            notice.timePointShow = 0.5f;
            notice.colorCT = new Color(0f, 0.4f, 1f, 1f);
            notice.colorTR = new Color(1f, 0f, 0f, 1f);
            foreach (GameObject icon in new[] { notice.imgCaptured, notice.imgDropped, notice.imgLost }) icon.AddComponent<Image>();
            notice.addPointsPanel = SceneBuilder.Child(notice.gameObject, "addPointsPanel").AddComponent<UI_AddPointPanel>();
            SceneBuilder.Fill(notice.addPointsPanel, 1);
            notice.addPointsPanel.gameObject.AddComponent<Animator>();
            notice.addPointsPanel.gameObject.SetActive(false);
            return roots.ToArray();
        }
    }
}
