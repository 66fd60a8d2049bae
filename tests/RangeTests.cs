/*
 * These tests cover the shooting range reached from the coins store. Enter shows the store, clicks
 * the range tile, waits for the SHR game mode and runs one more frame so the lines hold targets.
 * Line reads one generator from the object tagged SHRModules, and Statistics reads
 * ProfileManager's private statisticsDto by reflection. Together they let the tests check menu
 * texts, target motion, hits and misses, running out of cartridges, exits back to Armory, and
 * target replacement.
 */
using System;
using System.IO;
using System.Reflection;
using Obtatix;
using UnityEngine;
using Xunit;

public class RangeTests : BackendTest
{
    private static SHRGenerator Line(int index)
    {
        // Indices 0 to 2 are used, and the lookup fails if no object carries the SHRModules tag.
        return GameObject.FindGameObjectWithTag("SHRModules").GetComponent<SHRModules>().generatorList[index];
    }

    private static StatisticsDto Statistics()
    {
        // Reflection binds the test to the exact field name, so renaming statisticsDto breaks
        // these tests only at run time.
        return (StatisticsDto)typeof(ProfileManager).GetField("statisticsDto", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ProfileManager.Instance);
    }

    /// <summary>From the loaded start menu: the range tile of the coins store, then the range until its lines have targets.</summary>
    private void Enter()
    {
        Run("call storePanelCoins StorePanelCoins.Show");
        Run("click SHRPanel");
        RunUntil(() => ApplicationController.Instance.gameMode == ApplicationController.GameMode.SHR);
        // The extra frame after the mode switch lets each line spawn its first target.
        EngineLoop.Frame();
    }

    [Fact]
    public void TheRangeTileShowsTheWaitDialogLoadsTheRangeWithThePricesSpeedsCoinsAndCartridgesAndSetsUpThePlayer()
    {
        StartAndLoad();
        Run("call storePanelCoins StorePanelCoins.Show");
        Run("click SHRPanel");
        // Right after the click the wait dialog is up and the scene is already loaded, and one
        // frame later the dialog is gone.
        Assert.Contains("titleText \"Loading\"", Run("show Dialogs"));
        Assert.Equal("ShootingRange", Application.loadedLevelName);

        EngineLoop.Frame();

        Assert.DoesNotContain("Loading", Run("show Dialogs"));
        string menu = Run("show SHRMenu");
        Assert.Contains("textCoin1 \"20\"", menu);
        Assert.Contains("textCoin3 \"5\"", menu);
        Assert.Contains("textCoins \"1000\"", menu);
        Assert.Contains("textCartriges \"100\"", menu);
        Assert.Equal(new[] { 1f, 1.5f, 2f }, new[] { Line(0).speedCoeff, Line(1).speedCoeff, Line(2).speedCoeff });
        PlayerController player = GameController.instance.pController;
        Assert.True(player.gameObject.activeInHierarchy);
        Assert.Same(player, CameraController.instance.pC);
        Assert.Equal(player.head.position, CameraController.instance.transform.position);
        Assert.Same(UI_PlayMenuController.instance.UI_controls.inputTouchScreen, player.inputTouchScreen);
        // The play menu shows, and its match controller starts no match.
        EngineLoop.Frame();
        Assert.True(UI_PlayMenuController.instance.gameObject.activeSelf);
        Assert.Equal(ApplicationController.GameMode.SHR, ApplicationController.Instance.gameMode);
    }

    [Fact]
    public void EachLineRunsATargetFromItsStartTowardsItsEndAtItsSpeed()
    {
        StartAndLoad();
        Enter();

        Frames(0.5f);

        for (int i = 0; i < 3; i++) {
            Vector3 start = Line(i).startPoint.position;
            Vector3 at = Line(i).curTargetsList[0].transform.position;
            Assert.Equal(start.x + 4f * Line(i).speedCoeff * 0.5f, at.x, 3);
            Assert.Equal(start.z, at.z, 3);
        }
    }

    [Fact]
    public void AShotSpendsACartridgeAndAHitShowsTheRingMarkerAndTheCoinDropAndPaysTheRingsCoins()
    {
        StartAndLoad();
        Enter();
        SHRTarget target = Line(0).curTargetsList[0];
        // Waiting until the target passes x = -0.2 brings it under the aim for the shot.
        RunUntil(() => target.transform.position.x > -0.2f);

        Run("key mouse0");

        // A hit pays 5 × (5 - ring): ring 1 pays 20 and ring 4 pays 5.
        int coins = 5 * (5 - target.hitInfo.circleNO);
        Assert.InRange(target.hitInfo.circleNO, 1, 4);
        Assert.True(target.GetComponent<Animator>().GetBool("fall"));
        Assert.Equal(99, ProfileManager.Instance.PlayerData.ShootingRangeBullets);
        Assert.Equal(1000 + coins, ProfileManager.Instance.PlayerData.Coins);
        Assert.Equal(1, Statistics().shootEasyLine.hitCount);
        string menu = Run("show SHRMenu");
        Assert.Contains("textCartriges \"99\"", menu);
        Assert.Contains("shrTarget", menu);
        // The ring marker's dot sits at the hit direction scaled by 200.
        Assert.Equal((Vector3)(target.hitInfo.dir * 200f), SHRMenuController.Instance.shrTarget.dotPoint.localPosition);
        // textCoins appears twice, once as the coin drop showing the ring's coins and once as the
        // menu's new total.
        Assert.Contains("textCoins \"" + coins + "\"", menu);
        Assert.Contains("textCoins \"" + (1000 + coins) + "\"", menu);
        RunUntil(() => File.Exists(Path.Combine(dataPath, "profile_obtatix.bin")));
    }

    [Fact]
    public void TheRangeMenusExitAndThePauseMenusExitGoBackToTheStartMenu()
    {
        StartAndLoad();
        Enter();

        Run("click buttonExit");

        Assert.Equal("Armory", Application.loadedLevelName);
        Assert.Equal(ApplicationController.GameMode.OnStartMenu, ApplicationController.Instance.gameMode);
        // After the exit the SHRModules object no longer exists, so showing it throws.
        Assert.Throws<ArgumentException>(() => Run("show SHRModules"));
        RunUntil(() => ProfileManager.Instance.PlayerData != null);
        Assert.Contains("buttonInventory", Run("show StartMenuNavigation"));

        Enter();
        Run("key escape");
        // Escape opens the pause menu, and its exit confirmation is then called directly with
        // true.
        Run("call pauseMenu UI_PauseMenu.OnExitConfirm true");

        Assert.Equal("Armory", Application.loadedLevelName);
        Assert.Equal(ApplicationController.GameMode.OnStartMenu, ApplicationController.Instance.gameMode);
    }

    [Fact]
    public void AShotPastTheTargetsIsAMissOfItsLineAndWithNoCartridgeLeftNoShotIsFired()
    {
        StartAndLoad();
        // 100 - 99 leaves a single cartridge, and with no target in line the shot counts as a miss
        // on the easy line and pays nothing.
        ProfileManager.Instance.AddBullets(-99);
        Enter();

        Run("key mouse0");

        Assert.Equal(0, ProfileManager.Instance.PlayerData.ShootingRangeBullets);
        Assert.Equal(1, Statistics().shootEasyLine.shootCount);
        Assert.Equal(0, Statistics().shootEasyLine.hitCount);
        Assert.Equal(1000, ProfileManager.Instance.PlayerData.Coins);

        Frames(0.2f);
        // With no cartridge left this press fires nothing: the shot count stays at 1 and no "Can't
        // Shoot" line is logged.
        Run("key mouse0");

        Assert.Equal(1, Statistics().shootEasyLine.shootCount);
        Assert.DoesNotContain(log, l => l.Contains("Can't Shoot"));
    }

    [Fact]
    public void ATargetThatReachesTheEndIsReplacedByANewOneFromTheStart()
    {
        StartAndLoad();
        Enter();
        SHRTarget first = Line(2).curTargetsList[0];

        // The destroyed target compares equal to null only through Unity's overloaded ==.
        RunUntil(() => first == null);
        Assert.Empty(Line(2).curTargetsList);

        RunUntil(() => Line(2).curTargetsList.Count == 1);
        // The replacement target appears at the line's start x.
        Assert.Equal(Line(2).startPoint.position.x, Line(2).curTargetsList[0].transform.position.x, 3);
    }
}
