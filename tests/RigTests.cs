/*
 * These tests cover the networked player rig in the NetworkControl_test scene. Spawn loads the
 * scene, waits until a ControlModule exists and runs one more frame, and Gun casts a weapon slot
 * to GunController. The tests check that a key switches weapons only through the animator's event,
 * that held fire follows the fire rate across the shot audio sources, that the inventory section
 * of a sync packet moves a non-local copy to the same weapon, and that a reload hands a magazine
 * between the gun and the left hand.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using PlayerControl;
using UnityEngine;
using Xunit;

public class RigTests : GameTest
{
    /// <summary>The network test scene, once it has joined its room and spawned the local rig.</summary>
    private ControlModule Spawn()
    {
        Load("NetworkControl_test");
        // The rig appears only once the scene has joined its room, and the extra frame lets its
        // start-up finish.
        RunUntil(() => UnityEngine.Object.FindObjectOfType<ControlModule>() != null);
        EngineLoop.Frame();
        return UnityEngine.Object.FindObjectOfType<ControlModule>();
    }

    /// <summary>
    /// In this scene slot 0 holds the rifle and slot 1 the pistol, and the cast throws if a slot
    /// holds another weapon type.
    /// </summary>
    private static GunController Gun(ControlModule rig, int slot) { return (GunController)rig.inventoryModule.weaponSlot[slot]; }

    [Fact]
    public void TheTestSceneSpawnsALocalRigHoldingItsFirstGunThatAKeySwitchesThroughTheAnimatorsEvent()
    {
        ControlModule rig = Spawn();
        Assert.Equal("testRoom", PhotonNetwork.room.name);
        Assert.True(rig.isLocal);
        Assert.True(rig.FPSCamera.activeSelf);
        GunController rifle = Gun(rig, 0), pistol = Gun(rig, 1);
        Assert.Same(rifle, rig.inventoryModule.weapon);
        Assert.True(rifle.gameObject.activeSelf);
        Assert.False(pistol.gameObject.activeSelf);
        // The left hand is on the gun's grip.
        Animator gunAnimator = rifle.GetComponent<Animator>();
        Assert.Equal(1f, gunAnimator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(rifle.targetPos.position, gunAnimator.GetIKPosition(AvatarIKGoal.LeftHand));

        Run("key 2");
        // The key only sets WeaponNO on the character's animator, and the weapon stays the rifle
        // until the animator's take event swaps it.
        Assert.Equal(1, rig.character_GO.GetComponent<Animator>().GetInteger("WeaponNO"));
        Assert.Same(rifle, rig.inventoryModule.weapon);
        RunUntil(() => rig.inventoryModule.weapon == pistol);
        Assert.False(rifle.gameObject.activeSelf);
        Assert.True(pistol.gameObject.activeSelf);
        Assert.Contains(" OnAnimatorGunTake ", log);
    }

    [Fact]
    public void HeldFireShootsOncePerFireRateOnTheShotSourcesInTurn()
    {
        GunController rifle = Gun(Spawn(), 0);
        AudioSource[] sources = rifle.audioData.audioSources;
        List<float> shots = new List<float>();
        Input.Press("mouse0", false);
        for (int frame = 0; frame < 30; frame++) {
            float fired = rifle.shootData.timeFired;
            EngineLoop.Frame();
            // A frame without a change in timeFired fired no shot and is skipped.
            if (rifle.shootData.timeFired == fired) continue;
            shots.Add(Time.time);
            // Shot n plays only on source (n - 1) mod the source count, so with three sources
            // shots 1 to 4 use sources 0, 1, 2 and 0.
            for (int i = 0; i < sources.Length; i++) Assert.Equal(i == (shots.Count - 1) % sources.Length, sources[i].isPlaying);
        }
        Input.Release("mouse0");
        Assert.True(shots.Count >= 4);
        // Shots can fire only on frames, so each gap lies between the fire rate and the fire rate
        // plus one step.
        for (int i = 1; i < shots.Count; i++) Assert.InRange(shots[i] - shots[i - 1], rifle.shootData.fireRate - 0.001f, rifle.shootData.fireRate + Time.Step);
        Assert.Same(rifle.audioData.shootClip, sources[2].clip);
    }

    [Fact]
    public void TheInventoryPayloadReadOnASecondRigSwitchesItToTheSameWeaponWhoseGunTheLocalMouseLeavesAlone()
    {
        ControlModule rig = Spawn();
        PhotonPlayer bob = PhotonNetwork.ConnectOther("Bob");
        // The rig as Bob's client shows it: not local, moved only by the packets.
        ControlModule copy = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Character")).GetComponent<ControlModule>();
        // Giving the copy's PhotonView Bob's id makes it non-local, so its FPS camera stays off.
        PhotonView copyView = copy.GetComponent<PhotonView>();
        copyView.ownerId = bob.ID;
        EngineLoop.Frame();
        Assert.False(copy.FPSCamera.activeSelf);

        Run("key 2");
        RunUntil(() => rig.inventoryModule.weapon == Gun(rig, 1));
        object[] last = rig.GetComponent<PhotonView>().sentData;
        // Waiting for a new sentData array ensures the packet was sent after the switch.
        RunUntil(() => rig.GetComponent<PhotonView>().sentData != last);
        object[] packet = rig.GetComponent<PhotonView>().sentData;
        // The weapon's section: its data and no more values.
        int weaponSection = Array.IndexOf(packet, "WCM");
        // The packet is flat, so values after the WCM marker are read by position: 2, then a
        // Hashtable, then 0.
        Assert.Equal(2, packet[weaponSection + 1]);
        Assert.IsType<Hashtable>(packet[weaponSection + 2]);
        Assert.Equal(0, packet[weaponSection + 3]);

        // The local rig's packet is fed to the copy as if received from the local player.
        copyView.ReceiveData(packet, PhotonNetwork.player);
        RunUntil(() => copy.inventoryModule.weapon == Gun(copy, 1));
        Assert.False(Gun(copy, 0).gameObject.activeSelf);
        Assert.True(Gun(copy, 1).gameObject.activeSelf);

        Input.Press("mouse0", false);
        for (int frame = 0; frame < 5; frame++) EngineLoop.Frame();
        Input.Release("mouse0");
        Assert.NotEqual(0f, Gun(rig, 1).shootData.timeFired);
        // Mouse input fires only the local rig's gun, so the copy's timeFired stays 0.
        Assert.Equal(0f, Gun(copy, 1).shootData.timeFired);
    }

    [Fact]
    public void AReloadTakesTheMagazineInTheLeftHandThrowsItAndPlacesTheNextOne()
    {
        ControlModule rig = Spawn();
        RifleAnimatorEvents rifle = Gun(rig, 0).GetComponent<RifleAnimatorEvents>();
        GameObject mounted = rifle.magazinePrefab;
        Run("key r");
        RunUntil(() => !mounted.activeSelf);
        MagazineController held = rifle.magazineController;
        // The held magazine is a separate object from the mounted one, parented to the left hand
        // at its position.
        Assert.NotSame(mounted, held.gameObject);
        Assert.Same(rifle.leftHand, held.transform.parent);
        Assert.Equal(rifle.leftHand.position, held.transform.position);

        RunUntil(() => held.transform.parent == null);
        // On release the magazine is unparented and its rigidbody turned non-kinematic so it
        // falls.
        Assert.False(held.GetComponent<Rigidbody>().isKinematic);
        Assert.False(mounted.activeSelf);

        RunUntil(() => mounted.activeSelf);
        // Unity's == treats a destroyed object as null, which Assert.Null's reference check would
        // miss.
        Assert.True(held == null);
        Assert.Equal(PlayerAnimatorStateTrace.UpperBodyState.Reloading, rig.character_GO.GetComponent<PlayerAnimatorStateTrace>().upperBodyState);
    }
}
