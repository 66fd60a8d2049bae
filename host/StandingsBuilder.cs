// The host's build of a match map's standings and lobby, as the scene holds them: the kill feed's
// line prefab, the leaderboard's four rows, the arms race's weapon panel, the windows of a kill, the
// winners and a rank with their slots, the chain of weapon-unlock panels, the friends' wait list
// with its start button, the vote for the next map (a button per map the host builds), and a dummy
// standing in for another client's player: on TR before the CT spawn, kept by the room as the
// scene's objects are (owner and player ID 0), so this machine, the master, tells of its death.
// Plain values; art is blank.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class StandingsBuilder
    {
        private static readonly Color blue = new Color(0f, 0.4f, 1f, 1f);
        private static readonly Color red = new Color(1f, 0f, 0f, 1f);
        private static readonly Color gold = new Color(1f, 0.8f, 0f, 1f);

        public static void Build(GameController match, UI_PlayMenuController menu, UI_WindwosManager windows)
        {
            match.isFriendsMatch = Environment.GetEnvironmentVariable("FRIENDS_MATCH") == "true";
            foreach (string map in new[] { "Harbor", "Depot" }) {
                MapInfo info = SceneBuilder.Child(match.gameObject, "map" + map).AddComponent<MapInfo>();
                info.name = info.presentName = map;
                match.maps.Add(info);
            }

            // Each kill window in its slot and rank; the headshot's +3 half a second in.
            object[][] slots =
            {
                new object[] { windows.panelPlayerKilled, UI_Window.SlotType.Bottom, 1 },
                new object[] { windows.panelHeadshoot, UI_Window.SlotType.Bottom, 1 },
                new object[] { windows.panelNextWeapon, UI_Window.SlotType.Middle, 3 },
                new object[] { windows.winnersPanel, UI_Window.SlotType.Middle, 4 },
            };
            foreach (object[] s in slots) {
                ((UI_Window)s[0]).slotType = (UI_Window.SlotType)s[1];
                ((UI_Window)s[0]).rank = (int)s[2];
            }
            windows.panelHeadshoot.timePointShow = 0.5f;
            windows.panelHeadshoot.addPointsPanel.gameObject.AddComponent<Animator>();
            windows.panelHeadshoot.addPointsPanel.gameObject.SetActive(false);
            UI_ARMWinnersPanel winners = windows.winnersPanel;
            GameObject[] places = { winners.panel1, winners.panel2, winners.panel3 };
            Component[] parts = { winners.playerName_1, winners.addPoints_1, winners.rankPlaceholder_1.transform, winners.playerName_2,
                winners.addPoints_2, winners.rankPlaceholder_2.transform, winners.playerName_3, winners.addPoints_3, winners.rankPlaceholder_3.transform };
            for (int i = 0; i < parts.Length; i++) parts[i].transform.SetParent(places[i / 3].transform, false);
            // Unlocked weapons show one after another in three panels beside the rank's.
            UI_WeaponUnlockPanel unlock = windows.weaponUnlockPanel;
            for (int i = 0; i < 3; i++) {
                if (i > 0) {
                    unlock.nextPanel = SceneBuilder.Child(windows.gameObject, "weaponUnlockPanel" + i).AddComponent<UI_WeaponUnlockPanel>();
                    SceneBuilder.Fill(unlock.nextPanel, 1);
                    unlock = unlock.nextPanel;
                }
                unlock.index = i;
                unlock.durationConsequence = 1f;
                unlock.slotType = UI_Window.SlotType.Upper;
                unlock.rank = 3;
            }

            // The kill feed's line: the killer, the weapon, a head for a headshot, the victim.
            UI_MatchLogController log = menu.UI_matchLog;
            UnityEngine.Object.DestroyImmediate(log.logPrefab);
            GameObject line = new GameObject("logLine");
            line.SetActive(false);
            line.AddComponent<Text>();
            line.AddComponent<Animator>();
            ((RectTransform)line.transform).sizeDelta = new Vector2(300f, 30f);
            MatchLogLabel label = line.AddComponent<MatchLogLabel>();
            label.logController = log;
            label.field1 = SceneBuilder.Child(line, "field1").AddComponent<Text>();
            label.field2 = SceneBuilder.Child(line, "field2").AddComponent<Text>();
            SceneBuilder.Fill(label, 1);
            label.duration = 5f;
            label.fadeOutLength = 1f;
            label.colorCT = blue;
            label.colorTR = red;
            log.logPrefab = EngineLoop.Prefab(line);
            log.lineSpace_relative = 0.2f;

            UI_LeaderBoard board = SceneBuilder.Child(menu.gameObject, "UI_LeaderBoard").AddComponent<UI_LeaderBoard>();
            for (int i = 1; i <= 4; i++) {
                UI_LeaderBoardItem item = SceneBuilder.Child(board.gameObject, "place" + i).AddComponent<UI_LeaderBoardItem>();
                SceneBuilder.Fill(item, 1);
                item.textPlace.transform.SetParent(item.placeGO.transform, false);
                item.textPoints.transform.SetParent(item.pointsGO.transform, false);
                item.imgWeapon.transform.SetParent(item.weaponPanelGO.transform, false);
                item.imgWeaponFill.transform.SetParent(item.weaponPanelGO.transform, false);
                item.colorWeaponNormal = Color.white;
                item.colorWeaponLast = gold;
                board.listItems.Add(item);
            }

            UI_NextWeaponPanel next = SceneBuilder.Child(menu.gameObject, "UI_NextWeaponPanel").AddComponent<UI_NextWeaponPanel>();
            SceneBuilder.Fill(next, 1);
            foreach (Component c in new Component[] { next.curKillCount, next.nextKillCount, next.overallKillCount, next.animatorLastWeapon }) {
                c.transform.SetParent(next.lastWeaponPanel.transform, false);
            }

            // The friends' wait list: a row per player of each side, and the master's start button.
            UI_FreindsWaitPanel wait = menu.panelFrindsWait;
            wait.timeUpdateInterval = 0.5f;
            foreach (PlayerSide side in new[] { PlayerSide.CT, PlayerSide.TR }) {
                for (int i = 1; i <= GameController.playerCount; i++) {
                    UI_FriendsWaitItem item = SceneBuilder.Child(wait.gameObject, side.ToString() + i).AddComponent<UI_FriendsWaitItem>();
                    SceneBuilder.Fill(item, 1);
                    (side == PlayerSide.CT ? wait.listFriendsItemCT : wait.listFriendsItemTR).Add(item);
                }
            }
            wait.buttonStart_GO.AddComponent<Button>().onClick.AddListener(wait.OnStartClick);
            SceneBuilder.Child(wait.buttonStart_GO, "Text").AddComponent<Text>().text = "Start";

            // The vote: a button per map with a toggle per vote it may get.
            SelectNextMapPresenter vote = SceneBuilder.Child(menu.gameObject, "selectNextMap").AddComponent<SelectNextMapPresenter>();
            vote.titleText = SceneBuilder.Child(vote.gameObject, "titleText").AddComponent<Text>();
            vote.maps = new SelectCandidateMapPresenter[match.maps.Count];
            for (int i = 0; i < vote.maps.Length; i++) {
                int slot = i;
                GameObject candidate = SceneBuilder.Child(vote.gameObject, match.maps[i].name);
                candidate.AddComponent<Image>();
                vote.maps[i] = candidate.AddComponent<SelectCandidateMapPresenter>();
                vote.maps[i].mapName = SceneBuilder.Child(candidate, "mapName").AddComponent<Text>();
                vote.maps[i].voices = new Toggle[GameController.playerCount * 2];
                for (int j = 0; j < vote.maps[i].voices.Length; j++) vote.maps[i].voices[j] = SceneBuilder.Child(candidate, "voice" + (j + 1)).AddComponent<Toggle>();
                vote.maps[i].winColor = gold;
                candidate.AddComponent<Button>().onClick.AddListener(() => vote.OnPlayerSelect(slot));
            }
            vote.gameObject.SetActive(false);
            match.selectNextMap = vote;

            GameObject dummy = UnityEngine.Object.Instantiate(match.playerPrefab, Vector3.zero, Quaternion.Euler(0f, 180f, 0f));
            dummy.name = "Dummy";
            UnityEngine.Object.DestroyImmediate(dummy.GetComponent<PersonNetworkController>());
            dummy.GetComponent<PhotonView>().ObservedComponents.Clear();
            PlayerController player = dummy.GetComponent<PlayerController>();
            player.isNetworkControlled = true;
            player.playerInfo = new PlayerInfo { playerID = 0, name = "Dummy", side = PlayerSide.TR, isPlaying = true };
            match.playerInfo.Add(player.playerInfo);
        }
    }
}
