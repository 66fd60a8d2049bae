// Stand-in for Photon PUN (this machine the only client): connect, lobby and room calls succeed and their callbacks
// are sent by name on a later frame; the local player (ID 1) is master; the room lives in memory; a test may have
// other clients join and leave it.
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

/// <summary>
/// Keeps one connection state and moves it through a transitional state (Connecting, JoiningLobby,
/// Joining or Leaving) to a settled one inside a callback queued with PunMessages.Later, so callers
/// see the outcome only on a later frame, and a lobby or room call made before then is refused.
/// Instantiate gives the prefab's PhotonViews ids of the form player ID times MAX_VIEW_IDS plus a
/// counter, and records each clone so CleanUpRoom can destroy it when the room is left or the
/// client disconnects. Reset clears all of this shared state.
/// </summary>
public static class PhotonNetwork
{
    internal const int MAX_VIEW_IDS = 1000;
    internal const int SerializeRate = 10;

    private enum State { Disconnected, Connecting, ConnectedToMaster, JoiningLobby, JoinedLobby, Joining, Joined, Leaving }

    private static State state;
    private static Room currentRoom;
    private static PhotonPlayer localPlayer = new PhotonPlayer(true, 1, "");
    private static readonly List<PhotonPlayer> others = new List<PhotonPlayer>();
    private static int lastSceneViewId, lastPlayerViewId, lastInstantiationId, lastActorId = 1;
    private static readonly Dictionary<int, object[]> instantiationData = new Dictionary<int, object[]>();
    private static readonly List<GameObject> instantiated = new List<GameObject>();

    /// <summary>When set, callbacks go only to the behaviours of these objects; null means every active behaviour.</summary>
    public static HashSet<GameObject> SendMonoMessageTargets;
    /// <summary>
    /// Only stored in this stub: it changes no state, sends no callback, and neither connected nor
    /// CanSendRpc reads it. In PUN, turning offline mode on makes the client count as connected and
    /// lets RPCs run locally.
    /// </summary>
    public static bool offlineMode { get; set; }

    public static bool connected { get { return state != State.Disconnected && state != State.Connecting; } }
    public static bool insideLobby { get { return state == State.JoinedLobby; } }
    public static bool inRoom { get { return state == State.Joined; } }
    public static Room room { get { return inRoom ? currentRoom : null; } }
    public static PhotonPlayer player { get { return localPlayer; } }
    public static PhotonPlayer masterClient { get { return localPlayer; } }
    public static bool isMasterClient { get { return true; } }
    public static string playerName { get { return localPlayer.name; } set { localPlayer.name = value; } }
    public static PhotonPlayer[] playerList { get { List<PhotonPlayer> all = new List<PhotonPlayer>(others); if (inRoom) all.Insert(0, localPlayer); return all.ToArray(); } }
    public static PhotonPlayer[] otherPlayers { get { return others.ToArray(); } }
    /// <summary>The shared clock: UnityEngine.Time.time.</summary>
    public static double time { get { return Time.time; } }
    /// <summary>The round trip to the server in ms: none here, the server being this machine.</summary>
    public static int GetPing() { return 0; }

    /// <summary>
    /// gameVersion is ignored in this stub, whereas PUN uses it to keep clients of different
    /// versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != State.Disconnected)
        {
            Debug.LogWarning("ConnectUsingSettings() failed. Can only connect while in state 'Disconnected'. Current state: " + state);
            return false;
        }
        state = State.Connecting;
        PunMessages.Later(delegate
        {
            state = State.ConnectedToMaster;
            PunMessages.SendToAll("OnConnectedToPhoton", null);
            PunMessages.SendToAll("OnConnectedToMaster", null);
        });
        return true;
    }

    public static void Disconnect()
    {
        if (state == State.Disconnected) return;
        bool wasInRoom = state == State.Joined || state == State.Leaving;
        PunMessages.generation++;
        state = State.Disconnected;
        if (wasInRoom) CleanUpRoom();
        if (wasInRoom) PunMessages.Post("OnLeftRoom", null);
        PunMessages.Post("OnDisconnectedFromPhoton", null);
    }

    public static bool JoinLobby() { return JoinLobby(TypedLobby.Default); }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!OnMaster()) return false;
        state = State.JoiningLobby;
        PunMessages.Later(delegate
        {
            state = State.JoinedLobby;
            PunMessages.SendToAll("OnJoinedLobby", null);
            PunMessages.SendToAll("OnReceivedRoomListUpdate", null);
        });
        return true;
    }

    public static bool CreateRoom(string roomName) { return CreateRoom(roomName, null, null); }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        // typedLobby is ignored here, unlike PUN, which lists the room in that lobby.
        return Create("CreateRoom", roomName, roomOptions);
    }

    /// <summary>No other client holds rooms, so this always creates: OnCreatedRoom, then OnJoinedRoom.</summary>
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        return Create("JoinOrCreateRoom", roomName, roomOptions);
    }

    /// <summary>No other client holds rooms: OnPhotonJoinRoomFailed(object[] { (short)32758, "Game does not exist" }).</summary>
    public static bool JoinRoom(string roomName)
    {
        return JoinFails("JoinRoom", "OnPhotonJoinRoomFailed", 32758, "Game does not exist");
    }

    /// <summary>No other client holds rooms: OnPhotonRandomJoinFailed(object[] { (short)32760, "No match found" }).</summary>
    public static bool JoinRandomRoom()
    {
        return JoinFails("JoinRandomRoom", "OnPhotonRandomJoinFailed", 32760, "No match found");
    }

    /// <summary>OnLeftRoom, then OnConnectedToMaster; the room is gone and the objects this client instantiated are destroyed.</summary>
    public static bool LeaveRoom()
    {
        if (!inRoom)
        {
            Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one. State: " + state);
            return false;
        }
        state = State.Leaving;
        PunMessages.Later(delegate
        {
            CleanUpRoom();
            state = State.ConnectedToMaster;
            PunMessages.SendToAll("OnLeftRoom", null);
            PunMessages.SendToAll("OnConnectedToMaster", null);
        });
        return true;
    }

    /// <summary>The room this client created, while it exists.</summary>
    public static RoomInfo[] GetRoomList()
    {
        return room != null ? new RoomInfo[] { room } : new RoomInfo[0];
    }

    public static void SetPlayerCustomProperties(Hashtable customProperties)
    {
        localPlayer.SetCustomProperties(customProperties ?? new Hashtable());
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return Instantiate(prefabName, position, rotation, group, null);
    }

    /// <summary>Clones the prefab registered under prefabName; its PhotonViews get new viewIDs owned by the local player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        if (!inRoom)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room. Current connectionStateDetailed: " + state);
            return null;
        }
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder (and not in a subfolder)");
            return null;
        }
        if (prefab.GetComponent<PhotonView>() == null)
        {
            Debug.LogError("Failed to Instantiate prefab:" + prefabName + ". Prefab must have a PhotonView component.");
            return null;
        }
        int instId = ++lastInstantiationId;
        if (data != null) instantiationData[instId] = data;
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        int[] oldIds = new int[views.Length], oldOwners = new int[views.Length], oldInst = new int[views.Length];
        for (int i = 0; i < views.Length; i++)
        {
            oldIds[i] = views[i].viewID;
            oldOwners[i] = views[i].ownerId;
            oldInst[i] = views[i].instantiationId;
            views[i].viewID = localPlayer.ID * MAX_VIEW_IDS + (++lastPlayerViewId);
            views[i].instantiationId = instId;
        }
        GameObject go;
        try
        {
            go = UnityEngine.Object.Instantiate<GameObject>(prefab, position, rotation);
        }
        finally
        {
            for (int i = 0; i < views.Length; i++)
            {
                views[i].viewID = oldIds[i];
                views[i].ownerId = oldOwners[i];
                views[i].instantiationId = oldInst[i];
            }
        }
        instantiated.Add(go);
        go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(localPlayer, time, null), SendMessageOptions.DontRequireReceiver);
        return go;
    }

    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null) return;
        PhotonView view = targetGo.GetComponent<PhotonView>();
        if (view == null)
        {
            Debug.LogError("Failed to 'network-remove' GameObject because has no PhotonView components: " + targetGo);
            return;
        }
        instantiated.Remove(targetGo);
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>Stand-in only: another client joins the room; it is in the player list, OnPhotonPlayerConnected(player) comes on a later frame, and RPCs to it still go nowhere.</summary>
    public static PhotonPlayer ConnectOther(string name)
    {
        PhotonPlayer other = new PhotonPlayer(false, ++lastActorId, name);
        others.Add(other);
        PunMessages.Post("OnPhotonPlayerConnected", other);
        return other;
    }

    /// <summary>Stand-in only: that client leaves the room; OnPhotonPlayerDisconnected(player) comes on a later frame.</summary>
    public static void DisconnectOther(PhotonPlayer other)
    {
        others.Remove(other);
        PunMessages.Post("OnPhotonPlayerDisconnected", other);
    }

    public static void LoadLevel(string levelName) { Application.LoadLevel(levelName); }

    /// <summary>Stand-in only: back to disconnected with a fresh local player; tests call it between cases.</summary>
    public static void Reset()
    {
        PunMessages.generation++;
        state = State.Disconnected;
        currentRoom = null;
        localPlayer = new PhotonPlayer(true, 1, "");
        lastSceneViewId = lastPlayerViewId = lastInstantiationId = 0;
        lastActorId = 1;
        others.Clear();
        instantiationData.Clear();
        instantiated.Clear();
        SendMonoMessageTargets = null;
        offlineMode = false;
    }

    internal static int AllocateSceneViewID() { return ++lastSceneViewId; }

    internal static object[] FetchInstantiationData(int instantiationId)
    {
        object[] data;
        return instantiationData.TryGetValue(instantiationId, out data) ? data : null;
    }

    internal static bool CanSendRpc(string methodName)
    {
        if (!connected)
        {
            Debug.LogError("Cannot send messages when not connected. Either connect to Photon OR use offline mode!");
            return false;
        }
        if (!inRoom)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            return false;
        }
        return true;
    }

    private static bool OnMaster() { return state == State.ConnectedToMaster || state == State.JoinedLobby; }

    private static bool Create(string operation, string roomName, RoomOptions roomOptions)
    {
        if (!OnMaster())
        {
            Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
            return false;
        }
        state = State.Joining;
        PunMessages.Later(delegate
        {
            currentRoom = new Room(roomName, roomOptions);
            state = State.Joined;
            PunMessages.SendToAll("OnCreatedRoom", null);
            PunMessages.SendToAll("OnJoinedRoom", null);
        });
        return true;
    }

    private static bool JoinFails(string operation, string callback, short code, string message)
    {
        if (!OnMaster())
        {
            Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations. Wait for callback: OnJoinedLobby or OnConnectedToMaster.");
            return false;
        }
        State back = state;
        state = State.Joining;
        PunMessages.Later(delegate
        {
            state = back;
            PunMessages.SendToAll(callback, new object[] { code, message });
        });
        return true;
    }

    private static void CleanUpRoom()
    {
        foreach (GameObject go in instantiated) if (go != null) UnityEngine.Object.Destroy(go);
        instantiated.Clear();
        others.Clear();
        currentRoom = null;
    }
}
