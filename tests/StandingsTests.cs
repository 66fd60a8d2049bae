/*
 * These tests cover match standings on the Harbor map with a loaded profile. Spawn sets
 * MATCH_TYPE, resets Photon, loads the map, waits for the profile, the room and the team select,
 * clicks CT and returns the local player. Kill calls GCChannel.RecieveKill the way the victim's
 * owner reports a kill. The tests check the kill feed, popups, leaderboard, match end with rank
 * and unlocks, the friends-match start and vote, ranking per match type, the ARM weapon chain and
 * the SniperDuel.
 */
using System;
using UnityEngine;
using Xunit;

public class StandingsTests : BackendTest
{
    public override void Dispose()
    {
        base.Dispose();
        // Both variables are cleared after the base disposal so a later test inherits neither the
        // match type nor friends mode.
        Environment.SetEnvironmentVariable("MATCH_TYPE", null);
        Environment.SetEnvironmentVariable("FRIENDS_MATCH", null);
    }

    /// <summary>The match map of that type with the profile loaded, and a click on CT.</summary>
    private PlayerController Spawn(string matchType)
    {
        Environment.SetEnvironmentVariable("MATCH_TYPE", matchType);
        PhotonNetwork.Reset();
        Load("Harbor");
        RunUntil(() => ProfileManager.Instance.PlayerData != null && PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
        Run("click CT");
        return GameController.instance.pController;
    }

    /// <summary>A kill as the victim's owner tells it (the map's dummy is player 0, the local one 1).</summary>
    private static void Kill(int killer, int victim, int weaponNo, bool isHeadShot)
    {
        // The arguments are sent in order: killer, victim, weapon number, -1, then the headshot
        // flag.
        Run("call GameController GCChannel.RecieveKill " + killer + " " + victim + " " + weaponNo + " -1 " + isHeadShot);
    }

    [Fact]
    public void AKillReachesTheFeedTheHeadshotPopupTheLeaderboardAndTheVictimsCard()
    {
        PlayerController player = Spawn("TDM");
        // Four rifle shots at the dummy's head.
        for (int i = 0; i < 4; i++) {
            // Each press fires one shot, and the 0.2 s wait separates the shots.
            Run("key mouse0");
            Frames(0.2f);
        }
        Assert.Contains("field1 \"Player Name\"\n    field2 \"Dummy\"\n    backgroundMine\n    imgWeapon [sprite Rifle]\n    imgHead\n", Run("show UI_matchLog"));
        Frames(0.5f);
        Assert.Contains("textPoints \"+3\"", Run("show panelHeadshoot"));
        string board = Run("show UI_LeaderBoard");
        // A head kill gives the local player 4 points and leaves the dummy at 0.
        Assert.Contains("textPlace \"1\"\n    pointsGO\n      textPoints \"4\"\n    borderGO\n    avatarCT\n", board);
        Assert.Contains("textPlace \"2\"\n    pointsGO\n      textPoints \"0\"\n    avatarSkull\n", board);
        Assert.Equal(1, (int)PhotonNetwork.room.customProperties["PCT"]);

        // Past the spawn protection, the dummy's sniper shot reaches the local player's bone: the local client tells of it.
        Frames(2f);
        // After waiting past spawn protection, a hit with weapon 31 and damage 100 kills the local
        // player, who then reports the death.
        player.head.GetComponent<BonesController>().OnBulletHit(new BulletHitData(), 0, Vector3.forward, 100f, 100f, 100f, 0f, 31, -1);
        Assert.Contains("textPlayerName \"Dummy\"", Run("show panelPlayerKilled"));
        Assert.Contains("textWeaponName \"Sniper Rifle\"\n  textSkinName \"Default\"", Run("show panelPlayerKilled"));
        Assert.Contains("field1 \"Dummy\"\n    field2 \"Player Name\"\n    backgroundMine\n    imgWeapon [sprite Sniper Rifle]\n    imgHead\n", Run("show UI_matchLog"));
        // The second line stands a line (30) and its spacing (0.2) below the first.
        Transform feed = UI_PlayMenuController.instance.UI_matchLog.matchLogTransform;
        float top = feed.GetChild(0).localPosition.y;
        // The gap is one line of 30 plus 0.2 × 30 of spacing, giving 36.
        Assert.Equal(top - 36f, feed.GetChild(1).localPosition.y, 3);
        Frames(3.1f);
        // After 3.1 s the killed panel has closed and the player is active again.
        Assert.False(UI_WindwosManager.instance.panelPlayerKilled.isActive);
        Assert.True(player.gameObject.activeSelf);
        // The first line goes after its 5 seconds and a second's fade; the second moves up.
        Frames(2.6f);
        Assert.Equal(1, feed.childCount);
        // Only the second line remains, now at the first line's old height.
        Assert.Equal(top, feed.GetChild(0).localPosition.y, 3);
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void TheMatchEndsAtItsPointsAndTheProfileGainsThePointsTheRankAndItsWeapons()
    {
        Spawn("TDM");
        // With 3 round points, three kills end the match, and 27 + 3 = 30 points reach rank 3.
        GameController.instance.curMatchParam.roundPoints = 3;
        ProfileManager.Instance.AddPoints(27);
        for (int i = 0; i < 3; i++) Kill(1, 0, 21, false);
        EngineLoop.Frame();

        Assert.Contains("messageLabel \"CT wins\"", Run("show UI_playMessages"));
        Assert.Equal(30, ProfileManager.Instance.PlayerData.Points);
        Assert.Equal(3, ProfileManager.Instance.PlayerData.Rank);
        Assert.Contains("textTitle \"Corporal\"", Run("show panelRank"));
        Assert.True(GameController.instance.selectNextMap.gameObject.activeSelf);
        // After the rank, the weapons of ranks 2 and 3, one after the other.
        Frames(3.1f);
        // The unlock panels follow the rank panel 3.1 s later and then one after another, 1 s
        // apart.
        Assert.Contains("textTitle \"Revolver\"", Run("show weaponUnlockPanel1"));
        Frames(1f);
        Assert.Contains("textTitle \"Shotgun\"", Run("show weaponUnlockPanel2"));
    }

    [Fact]
    public void AFriendsMatchStartsAtTheMastersStartAndEndsWithTheVoteThatLoadsTheNextMap()
    {
        Environment.SetEnvironmentVariable("FRIENDS_MATCH", "true");
        Spawn("TDM");
        // A 2 s round lets the 2.1 s wait reach the vote.
        GameController.instance.curMatchParam.roundTime = 2f;
        Frames(0.6f);
        Assert.Contains("CT1\n    textName \"Player Name\"\n  TR1\n    textName \"Dummy\"", Run("show panelFrindsWait"));
        // A friends match waits in the Waiting state until Start is clicked.
        Assert.Equal(GameController.RoundState.Waiting, GameController.instance.matchInfo.roundState);

        Run("click Start");
        Assert.Equal(GameController.RoundState.Running, GameController.instance.matchInfo.roundState);
        Assert.False(UI_PlayMenuController.instance.panelFrindsWait.gameObject.activeSelf);

        Frames(2.1f);
        Run("click Depot");
        // Clicking a map casts the local vote, shown as voice1 on that map.
        Assert.Contains("Depot [button]\n    mapName \"Depot\"\n    voice1 [toggle on]", Run("show selectNextMap"));
        Frames(10f);
        SelectNextMapPresenter vote = GameController.instance.selectNextMap;
        // After the 10 s vote the winning map takes its win colour, and 3.1 s later that map
        // loads.
        Assert.Equal(vote.maps[1].winColor, vote.maps[1].GetComponent<UnityEngine.UI.Image>().color);
        Frames(3.1f);
        Assert.Equal("Depot", Application.loadedLevelName);
        RunUntil(() => PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheVoteCountsEveryPlayersVoteAndATieGoesToTheFirstMap()
    {
        Spawn("TDM");
        PhotonPlayer eve = PhotonNetwork.ConnectOther("Eve");
        GameController.instance.curMatchParam.roundPoints = 1;
        Kill(1, 0, 21, false);
        // Eve votes for map 0 through her V property while the local player votes for Depot,
        // giving one vote each.
        eve.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "V", 0 } });
        Run("click Depot");
        string vote = Run("show selectNextMap");
        Assert.Contains("Harbor [button]\n    mapName \"Harbor\"\n    voice1 [toggle on]\n    voice2 [toggle off]", vote);
        Assert.Contains("Depot [button]\n    mapName \"Depot\"\n    voice1 [toggle on]\n    voice2 [toggle off]", vote);

        Frames(10f);
        SelectNextMapPresenter presenter = GameController.instance.selectNextMap;
        // With the votes tied, GetWinMapId returns the first map, 0.
        Assert.Equal(0, presenter.GetWinMapId());
        Assert.Equal(presenter.maps[0].winColor, presenter.maps[0].GetComponent<UnityEngine.UI.Image>().color);
    }

    [Fact]
    public void TheLeaderboardRanksByPointsInADeathmatchAndByKillsInAnArmsRace()
    {
        foreach (string type in new[] { "TDM", "ARM" }) {
            Spawn(type);
            // One head kill goes to the dummy and two plain kills to the local player, and Spawn
            // reloads the map for each match type.
            Kill(0, 1, 21, true);
            Kill(1, 0, 21, false);
            Kill(1, 0, 21, false);
            Frames(0.3f);
            string board = Run("show UI_LeaderBoard");
            if (type == "TDM") {
                // In TDM points rank the players, so the dummy's 4 from one headshot beats the
                // local player's 2 from two plain kills.
                Assert.Contains("place1\n    imgAvatar\n    placeGO\n      textPlace \"1\"\n    pointsGO\n      textPoints \"4\"\n    avatarSkull", board);
                Assert.Contains("textPlace \"2\"\n    pointsGO\n      textPoints \"2\"\n    borderGO", board);
            } else {
                // In ARM kills rank the players, so two kills move the local player to the SMG at
                // fill 0, ahead of the dummy on the Pistol at fill 0.5.
                Assert.Contains("textPlace \"1\"\n    weaponPanelGO\n      imgWeapon [sprite SMG]\n      imgWeaponFill [fill 0]\n    borderGO", board);
                Assert.Contains("textPlace \"2\"\n    weaponPanelGO\n      imgWeapon [sprite Pistol]\n      imgWeaponFill [fill 0.5]\n    avatarSkull", board);
            }
        }
    }

    [Fact]
    public void AnArmsRaceMovesThroughTheChainToTheLastWeaponWhoseKillsWinAndTheWinnersEarnTheirShares()
    {
        PlayerController player = Spawn("ARM");
        PhotonPlayer eve = PhotonNetwork.ConnectOther("Eve");
        Assert.Equal(1, player.gun.weaponInfo.weaponNO);
        Kill(1, 0, 1, false);
        Assert.Equal(1, player.gun.weaponInfo.weaponNO);
        Assert.Contains("imgWeapon [sprite Pistol]\n  barImg [slider 0.5]", Run("show UI_NextWeaponPanel"));
        Kill(1, 0, 1, false);
        // One kill fills half of weapon 1's bar and a second moves the player to weapon 11.
        Assert.Equal(11, player.gun.weaponInfo.weaponNO);
        Assert.Contains("imgOldWeapon [sprite Pistol]\n  imgNextWeapon [sprite SMG]", Run("show panelNextWeapon"));

        for (int i = 2; i < 12; i++) Kill(1, 0, 11, false);
        // Two kills with weapon 1 plus ten with weapon 11 reach weapon 47, the last weapon, which
        // shows the last-weapon panel and object.
        Assert.Equal(47, player.gun.weaponInfo.weaponNO);
        Assert.NotNull(Host.Program.Find("lastWeaponPanel"));
        Assert.NotNull(Host.Program.Find("ARM_lastWeapon"));
        Kill(1, 0, 47, false);
        Assert.Contains("curKillCount \"0\"\n    nextKillCount \"1\"\n    overallKillCount \"2\"", Run("show UI_NextWeaponPanel"));

        // By the head, Eve kills 4 times (16 points) and the dummy 3 times (12); the 14th kill wins.
        for (int i = 0; i < 4; i++) Kill(eve.ID, 0, 21, true);
        for (int i = 0; i < 3; i++) Kill(0, eve.ID, 21, true);
        // The local player's 14th kill, made with the last weapon, wins the match.
        Kill(1, 0, 47, false);
        EngineLoop.Frame();
        string podium = Run("show winnersPanel");
        Assert.Contains("playerName_1 \"Player Name\"\n    addPoints_1 \"9\"", podium);
        Assert.Contains("playerName_2 \"Eve\"\n    addPoints_2 \"4\"", podium);
        Assert.Contains("playerName_3 \"Dummy\"\n    addPoints_3 \"1\"", podium);
    }

    [Fact]
    public void ASniperDuelHoldsTheSniperRifleWhichThePanelAndTheRowsShowAndItsKillsWin()
    {
        PlayerController player = Spawn("SniperDuel");
        // A SniperDuel starts on weapon 31, one kill fills half of its row, and a second kill
        // wins.
        Assert.Equal(31, player.gun.weaponInfo.weaponNO);
        Assert.Contains("imgWeapon [sprite Sniper Rifle]", Run("show UI_NextWeaponPanel"));
        Kill(1, 0, 31, false);
        Frames(0.3f);
        Assert.Contains("textPlace \"1\"\n    weaponPanelGO\n      imgWeapon [sprite Sniper Rifle]\n      imgWeaponFill [fill 0.5]", Run("show UI_LeaderBoard"));

        Kill(1, 0, 31, false);
        EngineLoop.Frame();
        Assert.Contains("playerName_1 \"Player Name\"", Run("show winnersPanel"));
    }
}
