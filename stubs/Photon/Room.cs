// Stand-in for Photon PUN (this machine the only client): rooms kept in memory, room options and the lobby type.
using System;
using ExitGames.Client.Photon;

public class RoomInfo
{
    protected string nameField;
    protected int maxPlayersField;
    protected bool openField = true;
    protected bool visibleField = true;
    protected Hashtable customPropertiesField = new Hashtable();

    public string name { get { return nameField; } }
    /// <summary>
    /// Any room but the joined one reports 0 players here; PUN reports the server's count for
    /// listed rooms.
    /// </summary>
    public int playerCount { get { return ReferenceEquals(PhotonNetwork.room, this) ? PhotonNetwork.playerList.Length : 0; } }
    public int maxPlayers { get { return maxPlayersField; } }
    public bool open { get { return openField; } }
    public bool visible { get { return visibleField; } }
    public Hashtable customProperties { get { return customPropertiesField; } }
}

public class Room : RoomInfo
{
    internal Room(string roomName, RoomOptions options)
    {
        nameField = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        if (options == null) return;
        maxPlayersField = options.maxPlayers;
        openField = options.isOpen;
        visibleField = options.isVisible;
        if (options.customRoomProperties != null) PunMessages.Merge(customPropertiesField, options.customRoomProperties);
    }

    /// <summary>Merges the string-keyed properties (a null value removes one) and sends OnPhotonCustomRoomPropertiesChanged on a later frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        // webForward is ignored here; PUN forwards the change to web hooks when it is true.
        if (propertiesToSet == null || !PunMessages.Expected(customPropertiesField, expectedValues)) return;
        Hashtable changed = PunMessages.Merge(customPropertiesField, propertiesToSet);
        PunMessages.Post("OnPhotonCustomRoomPropertiesChanged", changed);
    }
}

public class RoomOptions
{
    public bool isVisible = true;
    public bool isOpen = true;
    public int maxPlayers;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby = new string[0];
}

public class TypedLobby
{
    public string name = "";
    public static readonly TypedLobby Default = new TypedLobby();
}
