/*
 * Drives the grenade flow through commands and frames. Spawn loads the match map for a platform,
 * waits until the room is joined and the team menu is up, then picks CT. Sent decodes every
 * grenade RPC the local channel recorded, so a test can check the order of states it broadcast.
 * Direct RPC calls on the same channel stand in for requests and data from other clients.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

public class GrenadeTests : GameTest
{
    /// <summary>The match map on this platform, the team choice and a click on CT.</summary>
    private PlayerController Spawn(string platform)
    {
        // The variable stays set for the rest of the test; Dispose clears it.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && UI_PlayMenuController.instance.UI_menuTeamSelect.gameObject.activeInHierarchy);
        Run("click CT");
        return GameController.instance.pController;
    }

    /// <summary>The grenades this client sent to the others, as they read them.</summary>
    private static List<GrenadeInfo> Sent()
    {
        List<GrenadeInfo> sent = new List<GrenadeInfo>();
        // Each record holds the RPC name at index 0 and the grenade's hashtable at index 1; other
        // RPCs are skipped, so list indexes count grenade messages only.
        foreach (object[] rpc in GameController.instance.gChannel.photonView.sentRpcs) {
            if ((string)rpc[0] != "RecieveGrenadeData") continue;
            GrenadeInfo info = new GrenadeInfo();
            info.UnHashInfo((Hashtable)rpc[1]);
            sent.Add(info);
        }
        return sent;
    }

    [Fact]
    public void AGrenadeTakenWithThePickerIsThrownAndExplodesKillingTheDummyInItsRadiusItsStatesSentToTheOthers()
    {
        PlayerController player = Spawn("Android");
        Run("click sliderSelectGrenade");
        Frames(0.1f);
        // The picker's click adds the grenade as the first list entry, in state 1.
        Grenade grenade = ControllerBehaviourGrenade.instance.listGrenades[0];
        Assert.Equal(1, grenade.grenadeInfo.state);
        Assert.Contains("cancelImage\n", Run("show UI_grenadeSelectController"));

        Run("click buttonFire");
        Frames(1f);
        Assert.Equal(2, grenade.grenadeInfo.state);
        // On the ground, short of the dummy.
        Assert.Equal(0.1f, grenade.transform.position.y, 4);
        Frames(1.1f);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(grenade == null);
        Assert.Empty(ControllerBehaviourGrenade.instance.listGrenades);
        Assert.Contains("imgWeapon [sprite HE Grenade]", Run("show UI_matchLog"));
        Assert.Equal(100, player.playerInfo.hp);
        // States 1, 2 and 4 in send order: picked, thrown, and the one sent after the explosion;
        // no state 3 is sent.
        Assert.Equal(new[] { 1, 2, 4 }, Sent().ConvertAll(g => g.state));
        Assert.Contains("[sprite Flash Grenade]", Run("show defaultItem"));
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void AGrenadeInHandGoesToALateJoinerAndACancelledOneIsRemovedHereAndOnEveryOtherClient()
    {
        Spawn(null);
        PhotonView channel = GameController.instance.gChannel.photonView;
        Assert.Contains(channel.sentRpcs, rpc => (string)rpc[0] == "SendGrenadeInfo");
        Run("key 4");
        Grenade grenade = ControllerBehaviourGrenade.instance.listGrenades[0];

        // A late joiner's request, answered with the grenade as a reply.
        channel.RPC("SendGrenadeInfo", PhotonNetwork.player);
        // Index 0 is the state-1 send made by key 4, so the reply to the request is index 1.
        GrenadeInfo reply = Sent()[1];
        Assert.Equal(grenade.grenadeInfo.ID, reply.ID);
        Assert.True(reply.isRetrieveInfo);

        Run("key 1");
        Assert.True(grenade == null);
        // Key 1 switches away, which cancels the grenade in hand and sends state 3.
        Assert.Equal(3, Sent()[2].state);

        // Another client's grenade: a copy comes with it here, and goes with its cancel.
        GrenadeInfo other = new GrenadeInfo { ID = 20000, playerHostID = 2, state = 1, weaponNo = 51 };
        channel.RPC("RecieveGrenadeData", PhotonNetwork.player, other.GetHashInfo());
        Grenade copy = ControllerBehaviourGrenade.instance.GetGrenadeInstance(20000);
        Assert.True(copy.isNetworkControlled);
        other.state = 3;
        channel.RPC("RecieveGrenadeData", PhotonNetwork.player, other.GetHashInfo());
        // The copy is only gone after a frame runs, once its state-3 data has arrived.
        EngineLoop.Frame();
        Assert.True(copy == null);
        Assert.Empty(ControllerBehaviourGrenade.instance.listGrenades);
    }
}
