/*
 * Plays capture-the-flag on Harbor with the backend. MATCH_TYPE is set to Flag before the load and
 * cleared in Dispose after the base cleanup. The CT home is at z -5 and the TR home at 5. StepTo
 * moves the local player instantly and runs one frame, which is how the tests cross trigger radii.
 * FromOther sends flag info over the game channel's RPC as another client would, built from the
 * flag's current info so untouched fields keep their values here.
 */
using System;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class FlagTests : BackendTest
{
    public override void Dispose()
    {
        base.Dispose();
        Environment.SetEnvironmentVariable("MATCH_TYPE", null);
    }

    /// <summary>The flag match with the profile loaded, and a click on CT (the homes are at z -5 and 5).</summary>
    private PlayerController Spawn()
    {
        Environment.SetEnvironmentVariable("MATCH_TYPE", "Flag");
        Load("Harbor");
        RunUntil(() => ProfileManager.Instance.PlayerData != null && PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
        Run("click CT");
        return GameController.instance.pController;
    }

    /// <summary>The player steps to z and a frame runs.</summary>
    private static void StepTo(PlayerController player, float z)
    {
        player.transform.position = new Vector3(0f, 0f, z);
        EngineLoop.Frame();
    }

    /// <summary>A flag's change as another client sends it, based on the flag's state here.</summary>
    private static void FromOther(FlagController flag, FlagController.FlagStates state, int playerHID, Vector3 position)
    {
        // Edits go to a clone, so the flag changes only through the RPC, even if GetInfo returns
        // the flag's own object.
        FlagInfo info = flag.GetInfo().Clone();
        info.state = state;
        info.playerHID = playerHID;
        info.position = position;
        GameController.instance.gChannel.photonView.RPC("RecieveFlagInfo", PhotonNetwork.player, info.GetInfoHashed());
    }

    [Fact]
    public void ThePlayerTakesTheEnemyFlagWhichTheHudShowsAndCarriesItHomeToScoreWithTheNoticeAndThePoints()
    {
        PlayerController player = Spawn();
        FlagController flag = ControllerFlag.instance.flagTR;
        // An indented flagTR line means the panel shows the flag; it vanishes while the flag is
        // carried and returns after the score.
        Assert.Contains("  flagTR\n", Run("show flagPanel"));

        // At z 3.5 the player is 1.5 from the TR home at 5, inside the trigger.
        StepTo(player, 3.5f);
        Assert.Equal(FlagController.FlagStates.Captured, flag.curState);
        StepTo(player, 0f);
        // A carried flag sits one unit above its carrier.
        Assert.Equal(new Vector3(0f, 1f, 0f), flag.transform.position);
        Assert.DoesNotContain("  flagTR\n", Run("show flagPanel"));

        // At z -4 the player is 1 from the CT home, where the carried flag scores while the CT
        // flag is placed.
        StepTo(player, -4f);
        Assert.Equal(FlagController.FlagStates.Placed, flag.curState);
        Assert.Equal(new Vector3(0f, 1f, 5f), flag.transform.position);
        Assert.Contains("textInfo \"Captured\"\n  imgCaptured\n", Run("show panelFlagInfo"));
        Frames(0.6f);
        Assert.Contains("textPoints \"+5\"", Run("show panelFlagInfo"));
        Assert.Contains("  flagTR\n", Run("show flagPanel"));
        Assert.Equal(5, GameController.instance.playerInfoLocal.points);
        Assert.Equal(5, ProfileManager.Instance.PlayerData.Points);
        Assert.Contains("pointsCT \"1\"", Run("show UI_indicatorsMatchInfo"));
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void OnlyAnEnemyWithinTheTriggerRadiusTakesAFlag()
    {
        PlayerController player = Spawn();
        StepTo(player, -5f);
        Assert.Equal(FlagController.FlagStates.Placed, ControllerFlag.instance.flagCT.curState);

        // At 2.9 the distance to the home at 5 is 2.1 and nothing happens; at 3.1 it is 1.9 and
        // the flag is taken. The radius therefore lies between these.
        StepTo(player, 2.9f);
        Assert.Equal(FlagController.FlagStates.Placed, ControllerFlag.instance.flagTR.curState);
        StepTo(player, 3.1f);
        Assert.Equal(FlagController.FlagStates.Captured, ControllerFlag.instance.flagTR.curState);
        // playerHID 1 is the local player's id.
        Assert.Equal(1, ControllerFlag.instance.flagTR.GetInfo().playerHID);
    }

    [Fact]
    public void ACarrierScoresOnlyWhileItsOwnFlagIsHomeWhereATeammateReturnsItFromWhereItDropped()
    {
        PlayerController player = Spawn();
        FlagController flagCT = ControllerFlag.instance.flagCT;
        // At z 4 the player takes the TR flag before Bob connects.
        StepTo(player, 4f);
        PhotonNetwork.ConnectOther("Bob");
        EngineLoop.Frame();
        // Bob's client tells that he took the CT flag before his player is here; the flag goes with
        // him once it is.
        FromOther(flagCT, FlagController.FlagStates.Captured, 2, Vector3.zero);
        Assert.Contains("textInfo \"Lost\"", Run("show panelFlagInfo"));
        PlayerController bob = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Player"), new Vector3(1f, 0f, 0f), Quaternion.identity).GetComponent<PlayerController>();
        bob.GetComponent<PhotonView>().ownerId = 2;
        bob.playerInfo = new PlayerInfo { playerID = 2, side = PlayerSide.TR, isPlaying = true };

        StepTo(player, -4f);
        Assert.Equal(FlagController.FlagStates.Captured, ControllerFlag.instance.flagTR.curState);
        // The CT flag now follows Bob at (1, 0, 0) one unit up. The TR flag stays captured because
        // the CT flag is away, so there is no score.
        Assert.Equal(new Vector3(1f, 1f, 0f), flagCT.transform.position);

        // Then that he dropped it a metre from where he carried it.
        FromOther(flagCT, FlagController.FlagStates.Dropped, 2, new Vector3(1f, 1f, -1f));
        EngineLoop.Frame();
        Assert.Contains("textInfo \"Dropped\"", Run("show panelFlagInfo"));
        Assert.Equal(new Vector3(1f, 1f, -1f), flagCT.transform.position);
        // At (0, 0, -1) the player is about 1.41 from the dropped flag, close enough for a
        // teammate to send it home.
        StepTo(player, -1f);
        Assert.Equal(FlagController.FlagStates.Placed, flagCT.curState);
        Assert.Equal(new Vector3(0f, 1f, -5f), flagCT.transform.position);
        Assert.Equal(0, GameController.instance.matchInfo.roundPointsCT);

        // With the CT flag home again, the same step scores and the round point goes to CT.
        StepTo(player, -4f);
        Assert.Equal(FlagController.FlagStates.Placed, ControllerFlag.instance.flagTR.curState);
        Assert.Equal(1, GameController.instance.matchInfo.roundPointsCT);
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void AFlagDroppedByItsCarriersDeathReturnsHomeAfterTwentySeconds()
    {
        PlayerController player = Spawn();
        FlagController flag = ControllerFlag.instance.flagTR;
        StepTo(player, 3.5f);
        Frames(3f);
        // A head hit through BonesController kills the carrier after three seconds of carrying.
        player.head.GetComponent<BonesController>().OnBulletHit(new BulletHitData(), 0, -Vector3.forward, 100f, 100f, 100f, 0f, 31, -1);

        Assert.Equal(FlagController.FlagStates.Dropped, flag.curState);
        // The flag drops where its carrier died, z 3.5, one unit up.
        Assert.Equal(new Vector3(0f, 1f, 3.5f), flag.transform.position);
        Frames(19.5f);
        Assert.Equal(FlagController.FlagStates.Dropped, flag.curState);
        // The flag is still dropped at 19.5 s and home by 20.1 s; it is flagged as returned, and
        // no point is scored.
        Frames(0.6f);
        Assert.Equal(FlagController.FlagStates.Placed, flag.curState);
        Assert.True(flag.GetInfo().isReturned);
        Assert.Equal(new Vector3(0f, 1f, 5f), flag.transform.position);
        Assert.Equal(0, GameController.instance.matchInfo.roundPointsCT);
    }
}
