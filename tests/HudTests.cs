/*
 * Checks the match HUD and its menus through the scene's command interface. Spawn loads the match
 * map, waits for the profile, the room and the team menu, then picks CT. Hit delivers a bullet
 * from the map's dummy to the player's head bone with a single damage value. Most tests wait about
 * three seconds after spawning before Hit, because the spawn protection makes earlier hits
 * harmless. They then run a frame so the HUD takes up the change before its dump is read.
 */
using System;
using UnityEngine;
using Xunit;

public class HudTests : BackendTest
{
    /// <summary>The match map with the profile loaded, and a click on CT.</summary>
    private PlayerController Spawn()
    {
        Load("Harbor");
        // Unlike the other Spawn helpers this one also waits for the profile, which later tests
        // change through ProfileManager.
        RunUntil(() => ProfileManager.Instance.PlayerData != null && PhotonNetwork.inRoom && LayerShown(CanvasGroupType.TeamSelectMenu));
        Run("click CT");
        return GameController.instance.pController;
    }

    private static void Hit(PlayerController player, Vector3 direction, float damage)
    {
        // The map's dummy (player 0) shoots.
        player.head.GetComponent<BonesController>().OnBulletHit(new BulletHitData(), 0, direction, damage, damage, damage, 0f, 31, -1);
    }

    [Fact]
    public void TheHudShowsHealthArmorAmmoTimerAndPointsAndTheSideAHitCameFrom()
    {
        PlayerController player = Spawn();
        Run("key mouse0");
        Frames(1f);
        string hud = Run("show UI_indicatorsMatchInfo");
        Assert.Contains("textMagazine \"29\"", hud);
        // The dump indents each child deeper, so the two timerMin and timerSec pairs are told
        // apart by their indentation: one reads 9 and 58, the other 0 and 01.
        Assert.Contains("timerMin \"9\"\n      timerSec \"58\"", hud);
        Assert.Contains("timerMin \"0\"\n        timerSec \"01\"", hud);
        Assert.Contains("CT1\n        label", hud);

        // Brings the time since the spawn to 3.1 s, past the spawn protection, so the hit counts.
        Frames(2.1f);
        // A bullet flying along +x came from the left of a player facing +z.
        Hit(player, Vector3.right, 30f);
        EngineLoop.Frame();
        hud = Run("show UI_indicators");
        // A 30-point hit takes health and armor alike from 100 to 70.
        Assert.Contains("textHP \"70\"", hud);
        Assert.Contains("textArmor \"70\"", hud);
        Assert.Contains("leftDamageTexture [alpha", hud);
        Assert.Contains("leftDamageTexture [alpha", Run("show damageIndicator"));

        // This 100-point hit kills the CT player, so the point goes to TR in the score, the
        // score/time indicator and the notification.
        Hit(player, Vector3.right, 100f);
        EngineLoop.Frame();
        Assert.Contains("pointsTR \"1\"", Run("show UI_indicatorsMatchInfo"));
        Assert.Contains("textT \"1\"", Run("show scoreTimeIndicator"));
        Assert.Contains("text1 \"TR +1\"", Run("show UI_shortNotification"));
        EngineLoop.Frame();
        // One frame more lets the activity list drop the dead player's CT1 entry.
        Assert.DoesNotContain("CT1\n    label", Run("show UI_IndicatorPlayerActivity"));
        Frames(2f);
        Assert.DoesNotContain("timerPanel", Run("show UI_TimerLock"));
    }

    [Fact]
    public void ASniperRifleAimsThroughItsScope()
    {
        PlayerController player = Spawn();
        player.SetWeapon(31);
        // The right button is held down while weapon 31 is in hand.
        Input.Press("mouse 1", false);
        EngineLoop.Frame();
        Assert.Contains("sightImage_sniper", Run("show UI_aim"));
        Assert.DoesNotContain("sightImage_default", Run("show UI_aim"));
        Assert.Equal(UI_AimController.SightMode.Sniper, UI_PlayMenuController.instance.UI_aim.curMode);

        Input.Release("mouse 1");
        EngineLoop.Frame();
        Assert.DoesNotContain("sightImage_sniper", Run("show UI_aim"));
        Assert.Equal(UI_AimController.SightMode.Default, UI_PlayMenuController.instance.UI_aim.curMode);
    }

    [Fact]
    public void TheRoundWarnsInItsLastSecondsAndEndsWithTheWinnerInTheMiddle()
    {
        Load("Harbor");
        // Set before the room is joined, so the 12-second round applies to this match.
        GameController.instance.curMatchParam.roundTime = 12f;
        RunUntil(() => PhotonNetwork.inRoom && LayerShown(CanvasGroupType.TeamSelectMenu));
        Run("click TR");
        Frames(3f);
        // Three seconds after the team click, the warning shows the seconds left, here 8.
        Assert.Contains("text1 \"Round ends\"\n  text2 \"8\"", Run("show textWarning"));

        // Nine more seconds pass the end of the 12-second round; with no kills on either side the
        // message reads Draw and the warning is hidden.
        Frames(9f);
        Assert.Equal(GameController.RoundState.Finished, GameController.instance.matchInfo.roundState);
        Assert.Contains("messageLabel \"Draw\"", Run("show UI_playMessages"));
        Assert.False(UI_WindwosManager.instance.textWarning.isActive);
    }

    [Fact]
    public void ASpawnShowsTheProtectionCountdownAndTheBannerAndTheControlsHintShowsOnce()
    {
        PlayerController player = Spawn();
        Frames(1.5f);
        // 1.5 s into the protection countdown the fill reads 0.49.
        Assert.Contains("fillImg [fill 0.49]", Run("show panelUntouch"));
        // Untouchable while it counts down.
        Hit(player, Vector3.forward, 30f);
        Assert.Equal(100, player.playerInfo.hp);
        Assert.Contains("text1 \"TDM\"\n  text2 \"CT\"", Run("show infoPanel"));
        // 4.5 s after the spawn, both the countdown panel and the mode banner are gone.
        Frames(3f);
        Assert.False(UI_WindwosManager.instance.panelUntouch.isActive);
        Assert.False(UI_WindwosManager.instance.infoPanel.isActive);

        Frames(1f);
        Assert.Contains("objButton_skip", Run("show Hints"));
        Run("click objButton_skip");
        Assert.False(LayerShown(CanvasGroupType.Hints));
        // Leaves the room and reloads the map as a new match; the hint, once skipped, is not shown
        // again.
        PhotonNetwork.Reset();
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && LayerShown(CanvasGroupType.TeamSelectMenu));
        EngineLoop.Frame();
        Assert.DoesNotContain("Hints", Run("show PlayMenu"));
    }

    [Fact]
    public void TheBuyMenuShowsTheSkinAndEquipsAChosenWeaponNowAndAtTheNextSpawn()
    {
        PlayerController player = Spawn();
        // Buys and selects inventory item 101, after which the rifle card shows the AK-47 Desert
        // sprite.
        ProfileManager.Instance.BuyInventory(101);
        ProfileManager.Instance.SelectInventory(101);

        Run("click buttonStats");
        Run("click Rifle");
        Assert.Contains("imgWeapon [sprite AK-47 Desert]", Run("show infoRifle"));
        Run("click SMG");
        Assert.Contains("textWeapon_name \"SMG\"", Run("show inventory2"));
        // Choosing SMG sets both the loadout slot and the gun in hand to 11.
        Assert.Equal(11, GameController.instance.playerInfoSettable.weaponNo1);
        Assert.Equal(11, player.gun.weaponInfo.weaponNO);

        Run("click buttonCancel");
        Run("key 2");
        // Key 2 switches guns and the wait clears spawn protection; after the kill, 3.5 s lets the
        // respawn finish, and the new life still holds weapon 11 from the loadout.
        Frames(3f);
        Hit(player, Vector3.forward, 100f);
        Frames(3.5f);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(11, player.gun.weaponInfo.weaponNO);
    }

    [Fact]
    public void AWeaponAboveThePlayersRankIsLockedUntilTheRankIsReached()
    {
        PlayerController player = Spawn();
        Run("click buttonStats");
        // The sniper card lists a lock image after its sprite.
        Assert.Contains("SniperRifle\n    imageWeapon [sprite Sniper Rifle]\n    imageLock\n", Run("show groupPrimary"));

        Run("click SniperRifle");
        // A click on the locked card leaves both the loadout slot and the gun at 21.
        Assert.Equal(21, GameController.instance.playerInfoSettable.weaponNo1);
        Assert.Equal(21, player.gun.weaponInfo.weaponNO);

        // After NewRankOpened(5) the same click equips 31.
        ProfileManager.Instance.NewRankOpened(5);
        Run("click SniperRifle");
        Assert.Equal(31, player.gun.weaponInfo.weaponNO);
    }

    [Fact]
    public void TheBuyMenuOpensAtTheFirstPressAfterTheRespawnMenu()
    {
        PlayerController player = Spawn();
        Frames(3f);
        // A kill after the protection opens the respawn menu, whose weapon button shows the buy
        // menu.
        Hit(player, Vector3.forward, 100f);
        EngineLoop.Frame();
        Run("click buttonSelectWeapon");
        Assert.True(LayerShown(CanvasGroupType.WeaponSelectMenu));
        Run("click buttonCancel");
        Frames(3f);
        Run("click buttonRespawn");
        EngineLoop.Frame();
        Assert.True(player.gameObject.activeSelf);

        Run("click buttonStats");
        // The first press after the respawn both enables UI_WeaponBuy and shows its layer.
        Assert.True(UI_WeaponBuy.instance.isEnabled);
        Assert.True(LayerShown(CanvasGroupType.WeaponSelectMenu));
    }

    [Fact]
    public void TheHealthAndArmorBarsTurnYellowBelowHalfAndRedBelowAQuarter()
    {
        PlayerController player = Spawn();
        UI_IndicatorsController hud = UI_PlayMenuController.instance.UI_indicators;
        UI_IndicatorArmor armor = hud.GetComponentInChildren<UI_IndicatorArmor>();
        Frames(3f);
        // Each step is damage and expected colour band: 40 leaves 60 (default), 20 leaves 40
        // (below half), 15 leaves 25 (still the half colour, as 25 is not below a quarter), 5
        // leaves 20 (quarter colour); the armor bar shows the same colour each time.
        foreach (int[] step in new[] { new[] { 40, 0 }, new[] { 20, 50 }, new[] { 15, 50 }, new[] { 5, 25 } }) {
            Hit(player, Vector3.forward, step[0]);
            EngineLoop.Frame();
            Color expected = step[1] == 0 ? hud.UI_indHP.defaultColor : step[1] == 50 ? hud.UI_indHP.damagedColor_50 : hud.UI_indHP.damagedColor_25;
            Assert.Equal(expected, hud.UI_indHP.barHP.color);
            Assert.Equal(expected, armor.barArmor.color);
        }
        // 20 health left of 100 gives a fill of 0.2.
        Assert.Equal(0.2f, hud.UI_indHP.barHP.fillAmount, 3);
    }

    [Fact]
    public void ThePauseMenuHidesTheBuyMenuAndResumesOpensOptionsSelectsTheTeamAgainAndExits()
    {
        Spawn();
        Run("click buttonStats");
        Run("key escape");
        // The first escape pauses over the buy menu: the camera blur turns on and the weapon layer
        // hides.
        Assert.True(CameraController.instance.GetComponent<Blur>().enabled);
        Assert.False(LayerShown(CanvasGroupType.WeaponSelectMenu));
        Run("key escape");
        EngineLoop.Frame();
        // The second escape resumes and brings the buy menu back.
        Assert.False(LayerShown(CanvasGroupType.PauseMenu));
        Assert.True(LayerShown(CanvasGroupType.WeaponSelectMenu));

        // Escape on the exit question resumes; the next pause shows the main panel again.
        Run("click buttonPause");
        Run("click buttonExit");
        Run("key escape");
        Run("key escape");
        Assert.Contains("buttonResume", Run("show pauseMenu"));
        Assert.DoesNotContain("buttonYes", Run("show pauseMenu"));
        // Closes the pause menu before the next pause.
        Run("key escape");

        Run("click buttonPause");
        Run("click buttonOptions");
        Assert.Contains("inputName [input \"Player Name\"]", Run("show pauseMenu"));
        Run("click buttonBack");
        Run("click buttonTeam");
        Assert.False(LayerShown(CanvasGroupType.PauseMenu));
        Assert.True(LayerShown(CanvasGroupType.TeamSelectMenu));
        Run("click TR");
        // The team button reopens team selection, and a click on TR moves the player to TR.
        Assert.Equal(PlayerSide.TR, GameController.instance.playerInfoLocal.side);
        Run("click buttonStats");
        Assert.True(LayerShown(CanvasGroupType.WeaponSelectMenu));

        Run("key escape");
        Run("click buttonExit");
        Run("click buttonYes");
        // Yes on the exit question loads the Armory scene, so the match's spawnCT no longer
        // appears in the scene dump.
        Assert.NotNull(Host.Program.Find("Armory"));
        Assert.DoesNotContain("spawnCT", Run("show"));
    }
}
