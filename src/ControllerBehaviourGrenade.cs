/*
 * Keeps a registry of every grenade in the scene and relays grenade state through the assigned
 * GCChannel. Local grenades come from Take, which builds an ID from the owner's player ID and a
 * running counter, instantiates the weapon prefab and broadcasts the new info. Received hashtables
 * go through SetGrenadeInfo, which updates a known grenade or spawns a network-controlled copy for
 * an unknown ID. Throw, Cancel, Thrown and Exploded each push the grenade's current info to the
 * channel. RetrieveInfo needs a channel, so when none is set yet Update keeps retrying each frame.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerBehaviourGrenade : MonoBehaviour {

    public static ControllerBehaviourGrenade instance;

    [HideInInspector]
    public List<Grenade> listGrenades;

    private List<PlayerController> listPlayers;
    private List<GrenadeInfo> listGrenadeInfo;

    [HideInInspector]
    public GCChannel channel;

    private int curNoGrenade;

    private bool isRetrieving;

    void Awake()
    {
        instance = this;
        listGrenades = new List<Grenade>();
    }


    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Linear search of listGrenades; returns the first grenade whose info has this ID, or null
    /// when none matches.
    /// </summary>
    private Grenade FindGrenade(int ID)
    {

        foreach (Grenade g in listGrenades)
        {
            if (g.grenadeInfo.ID == ID) return g;
        }

        return null;
    }
    public void SetGrenadeInfo(ExitGames.Client.Photon.Hashtable gInfoHash)
    {
        

        GrenadeInfo gInfo = new GrenadeInfo();
        gInfo.UnHashInfo(gInfoHash);

        Grenade grenade = FindGrenade(gInfo.ID);
        AppLogger.Log("gr ID " + gInfo.ID );
        if (grenade != null)
        {
            // Retrieval replies (see SendAllGrenadeInfo) only create grenades that are missing and
            // never overwrite one already held.
            if (!gInfo.isRetrieveInfo)
            {
                grenade.SetInfo(gInfo);
            }
        }
        else
        {
            // The retrieval flag is cleared before SetInfo, so the spawned grenade stores its info
            // as an ordinary update.
            gInfo.isRetrieveInfo = false;
            AppLogger.Log(" gr NO " + gInfo.weaponNo);
            GameObject prefab = PrefabContainer.instance.GetWeaponItem(gInfo.weaponNo).prefab;
            GameObject newGameObject = GameObject.Instantiate(prefab);
            Grenade gController = newGameObject.GetComponent<Grenade>();
            gController.isNetworkControlled = true;
            gController.SetInfo(gInfo);
            listGrenades.Add(gController);
        }
    }

    public void SendAllGrenadeInfo()
    {
        for (int i = 0; i < listGrenades.Count; i++)
        {
           
            if (listGrenades[i] != null)
            {
                // Each copy is flagged as a retrieval reply, so receivers that already hold this
                // grenade leave it unchanged.
                GrenadeInfo gInfo = listGrenades[i].GetInfo().Clone();
                gInfo.isRetrieveInfo = true;
                channel.SetGrenadeData(gInfo);
            }
        }
    }
    public void RetrieveInfo()
    {
        if (channel == null)
        {
            // With no channel yet, the flag makes Update call RetrieveInfo again on every frame
            // until a channel is assigned.
            isRetrieving = true;
            return;
        }
        else
        {
            isRetrieving = false;
            channel.RetrieveGrenadeInfo();
        }
    }
    public void Remove(Grenade gController)
    {
        listGrenades.Remove(gController);
    }

    public void ClearAllData()
    {
        foreach (var item in listGrenades)
        {
            // Entries whose objects were already destroyed compare equal to null in Unity and are
            // skipped.
            if (item != null)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }


        listGrenades.Clear();
    }

    public Grenade Take(int weaponNo, PlayerController pC)
    {
        AppLogger.Log("instantiate GR " + weaponNo);
        // For example, player 3 with curNoGrenade at 7 gets ID 30007; one player's IDs stay
        // distinct from another's while the counter is below 10000.
        int GrenadeID = pC.playerInfo.playerID * 10000 + curNoGrenade;

        curNoGrenade++;


        GameObject prefab = PrefabContainer.instance.GetWeaponItem(weaponNo).prefab;
        GameObject newGameObject = GameObject.Instantiate(prefab);
        Grenade gController = newGameObject.GetComponent<Grenade>();
        gController.pController = pC;
        gController.isNetworkControlled = false;


        GrenadeInfo gInfo = new GrenadeInfo();
        gInfo.ID = GrenadeID;
        gInfo.playerHostID = pC.playerInfo.playerID;
        gInfo.state = 1;
        gInfo.weaponNo = weaponNo;
        gController.weaponNO = weaponNo;
        gController.SetInfo(gInfo);
        listGrenades.Add(gController);
        // The new grenade is announced right away, so other clients can spawn their copy through
        // SetGrenadeInfo.
        channel.SetGrenadeData(gInfo);

        AppLogger.Log("GR L ID " + gInfo.ID);

        return gController;

    }
    public Grenade GetGrenadeInstance(int grenadeID)
    {
         return FindGrenade(grenadeID);
    }


    public void Throw(int grenadeID)
    {
        Grenade gC = FindGrenade(grenadeID);
        channel.SetGrenadeData(gC.grenadeInfo);
    }
    public void Cancel(int greandeID)
    {
        Grenade gC = FindGrenade(greandeID);
        // The state is set to 3 and applied locally before the same info is broadcast.
        gC.grenadeInfo.state = 3;
        gC.SetInfo(gC.grenadeInfo);
        channel.SetGrenadeData(gC.grenadeInfo);
    }

    public void Thrown(Grenade gController)
    {
        AppLogger.Log("thrown GR");
        channel.SetGrenadeData(gController.grenadeInfo);
        
    }

    public void Exploded(Grenade gController)
    {
        channel.SetGrenadeData(gController.grenadeInfo);
    }
    // Update is called once per frame
    void Update()
    {
        if (isRetrieving)
        {
            RetrieveInfo();
        }
    }
}
