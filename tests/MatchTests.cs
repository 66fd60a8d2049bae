/*
 * Exercises a match from spawn through combat and respawn. Spawn sets the platform variable, loads
 * the match map, waits for the room and the team menu and picks CT; the Android tests use the
 * touch buttons and sliders, the null ones keys and mouse. Tests drive input through commands,
 * Input presses and touches, and advance game time with Frames before reading the gun, the player
 * or a HUD dump.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MatchTests : GameTest
{
    /// <summary>The match map on this platform, the team choice and a click on CT.</summary>
    private PlayerController Spawn(string platform)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && LayerShown(CanvasGroupType.TeamSelectMenu));
        Run("click CT");
        return GameController.instance.pController;
    }

    [Fact]
    public void TheMatchConnectsJoinsARoomShowsTheTeamsAndATeamClickSpawnsThePlayerAndStartsTheHud()
    {
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && LayerShown(CanvasGroupType.TeamSelectMenu));
        Assert.Contains("TR", Run("show UI_menuTeamSelect"));
        Assert.Contains("flagPanel", Run("show UI_indicatorsMatchInfo"));

        Run("click TR");

        GameController match = GameController.instance;
        Assert.Equal(GCState.GameMode, match.currentState);
        Assert.Equal(PlayerSide.TR, match.playerInfoLocal.side);
        // The spawned player stands exactly on the first TR spawn point.
        Assert.Equal(match.spawnPointsTR[0].position, match.pController.transform.position);
        Assert.True(match.pController.GetComponent<PhotonView>().isMine);
        Assert.Equal(21, match.pController.gun.weaponInfo.weaponNO);
        Assert.False(LayerShown(CanvasGroupType.TeamSelectMenu));
        // The HUD has the player, and Initialize laid it out for a team deathmatch.
        Assert.Contains("textHP \"100\"", Run("show UI_indHP"));
        Assert.DoesNotContain("flagPanel", Run("show UI_indicatorsMatchInfo"));
    }

    [Fact]
    public void TheTouchButtonsFireAtAnotherPlayerWhoIsHurtAndATapOnTheWeaponSliderReloads()
    {
        PlayerController player = Spawn("Android");
        PhotonNetwork.ConnectOther("Bob");
        EngineLoop.Frame();
        // A second player five units ahead, turned 180 degrees to face the local one, given owner
        // 2, the connected client's ID, so it counts as another player.
        PlayerController other = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Player"), player.transform.position + player.transform.forward * 5f, Quaternion.Euler(0f, 180f, 0f)).GetComponent<PlayerController>();
        other.GetComponent<PhotonView>().ownerId = 2;

        Run("click buttonFire");
        Run("click sliderSelectGrenade");
        Frames(0.1f);

        // The shot takes 30 of the target's 100 health and one round from the magazine of 30.
        Assert.Equal(70, other.playerInfo.hp);
        Assert.Contains("textMagazine \"29\"", Run("show UI_indWeapon"));

        Run("click sliderChangeWeapon");
        Frames(0.1f);
        // The tap reloads the one spent round: 29 + 1 = 30 in the magazine, 90 - 1 = 89 in
        // reserve.
        Assert.Contains("textMagazine \"30\"", Run("show UI_indWeapon"));
        Assert.Contains("textRest \"89\"", Run("show UI_indWeapon"));
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void AGunFiresNoFasterThanItsRateAndNotAtAllWithAnEmptyMagazine()
    {
        Gun gun = Spawn(null).gun;

        Input.Press("mouse 0", false);
        // After 0.06 s only the first shot is out; by 0.16 s the fire rate allows a second.
        Frames(0.06f);
        Assert.Equal(29, gun.curCartrigeCount);
        Frames(0.1f);
        Assert.Equal(28, gun.curCartrigeCount);

        Frames(4f);
        Input.Release("mouse 0");
        // Four seconds of holding empties the magazine; firing then stops and nothing is reloaded,
        // so the reserve is still 90.
        Assert.Equal(0, gun.curCartrigeCount);
        Assert.Equal(90, gun.restCartrigeCount);
    }

    [Fact]
    public void AReloadFillsTheMagazineFromTheReserveAsFarAsTheReserveGoes()
    {
        Gun gun = Spawn(null).gun;
        for (int i = 0; i < 5; i++) {
            Run("key mouse0");
            Frames(0.1f);
        }
        Assert.Equal(25, gun.curCartrigeCount);

        Run("key r");
        // Five rounds were spent, so the reload takes five: 30 in the magazine, 90 - 5 = 85 in
        // reserve.
        Assert.Equal(30, gun.curCartrigeCount);
        Assert.Equal(85, gun.restCartrigeCount);

        Run("key mouse0");
        gun.restCartrigeCount = 0;
        Run("key r");
        // With the reserve at zero a reload adds nothing, leaving 29.
        Assert.Equal(29, gun.curCartrigeCount);
    }

    [Fact]
    public void AKilledPlayerSeesTheRespawnCountdownAndRespawnsWhenItEnds()
    {
        PlayerController player = Spawn(null);
        // Moved off the spawn point so the later position check proves the respawn puts the player
        // back.
        player.transform.position += Vector3.forward;
        BonesController head = player.head.GetComponent<BonesController>();
        // Spent: the next spawn loads the guns anew.
        player.gun.curCartrigeCount = player.gun.restCartrigeCount = 0;
        // Waits out the spawn protection so the hit counts.
        Frames(3f);

        head.OnBulletHit(new BulletHitData(), 0, -Vector3.forward, 100f, 100f, 100f, 0f, 31, -1);
        Frames(0.5f);

        Assert.False(player.gameObject.activeSelf);
        Assert.True(LayerShown(CanvasGroupType.RespawnMenu));
        // Half a second after death the countdown shows 2.
        Assert.Contains("textcountdown \"2\"", Run("show UI_respawnMenu"));

        Frames(2.6f);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(100, player.playerInfo.hp);
        // The respawn refills both counts to 30 and 90, though both were set to zero.
        Assert.Equal(new[] { 30, 90 }, new[] { player.gun.curCartrigeCount, player.gun.restCartrigeCount });
        Assert.Equal(GameController.instance.spawnPointsCT[0].position, player.transform.position);
        Assert.False(LayerShown(CanvasGroupType.RespawnMenu));
    }

    [Fact]
    public void ASwipeOnTheWeaponSliderSwitchesToTheOtherGun()
    {
        PlayerController player = Spawn("Android");
        UI_SliderController slider = UI_Controls.instance.sliderChangeWeapon;
        Vector2 start = new Vector2(900f, 200f);

        // The pointer-down and the touches share ID 3, so the slider follows this finger as it
        // moves 200 px left over three frames.
        slider.GetComponent<UI_ButtonTrigger>().OnPointerDown(new PointerEventData { pointerId = 3, pressPosition = start });
        foreach (float x in new[] { 0f, -50f, -200f }) {
            Input.SetTouches(new Touch { fingerId = 3, position = start + new Vector2(x, 0f), phase = TouchPhase.Moved });
            EngineLoop.Frame();
        }
        // With no touches the finger is lifted, ending the swipe.
        Input.SetTouches();
        Frames(0.1f);

        // The gun in hand becomes weapon 1 and the rifle model is hidden.
        Assert.Equal(1, player.gun.weaponInfo.weaponNO);
        Assert.False(player.head.Find("Rifle(Clone)").gameObject.activeSelf);
    }

    [Fact]
    public void TheNumberKeysSwitchBetweenTheGunsOfTheLoadout()
    {
        PlayerController player = Spawn(null);

        Run("key 2");
        Run("key mouse0");
        EngineLoop.Frame();
        Assert.Equal(1, player.gun.weaponInfo.weaponNO);
        // One shot from the second gun leaves 11 on its panel.
        Assert.Contains("textCartrige \"11\"", Run("show panelWeapon2"));

        Run("key 1");
        Assert.Equal(21, player.gun.weaponInfo.weaponNO);
        // Back on weapon 21, the pistol object keeps its own magazine of 11.
        Assert.Equal(11, player.head.Find("Pistol(Clone)").GetComponent<Gun>().curCartrigeCount);
    }
}
