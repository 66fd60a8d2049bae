// Stand-in for Photon PUN (this machine the only client): a player; the local one (ID 1) is the master client.
using ExitGames.Client.Photon;

/// <summary>
/// A player's ID, name and custom properties. Only the player whose ID matches the local player's
/// counts as master client in this stub, while PUN follows the master client the room names.
/// </summary>
public class PhotonPlayer
{
    private readonly int actorID;
    private string nameField = "";
    public readonly bool isLocal;

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        this.isLocal = isLocal;
        this.actorID = actorID;
        this.name = name;
        customProperties = new Hashtable();
    }

    public int ID { get { return actorID; } }
    public string name { get { return nameField; } set { nameField = value ?? ""; } }
    public string NickName { get { return name; } set { name = value; } }
    public bool isMasterClient { get { return actorID == PhotonNetwork.player.ID; } }
    public Hashtable customProperties { get; private set; }

    /// <summary>Merges the string-keyed properties (a null value removes one) and sends OnPhotonPlayerPropertiesChanged on a later frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        if (propertiesToSet == null || !PunMessages.Expected(customProperties, expectedValues)) return;
        Hashtable changed = PunMessages.Merge(customProperties, propertiesToSet);
        PunMessages.Post("OnPhotonPlayerPropertiesChanged", new object[] { this, changed });
    }

    public static PhotonPlayer Find(int ID) { return ID == PhotonNetwork.player.ID ? PhotonNetwork.player : System.Array.Find(PhotonNetwork.otherPlayers, p => p.ID == ID); }

    public override bool Equals(object p)
    {
        PhotonPlayer other = p as PhotonPlayer;
        return other != null && other.actorID == actorID;
    }

    public override int GetHashCode() { return actorID; }

    public override string ToString()
    {
        return string.IsNullOrEmpty(name) ? string.Format("#{0:00}", actorID) : string.Format("#{0:00} '{1}'", actorID, name);
    }
}
