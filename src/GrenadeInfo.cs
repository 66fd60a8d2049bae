using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// A grenade as it goes over the network: its ID, the player holding it, its weapon, its state
/// (1 held, 2 thrown, 3 cancelled, 4 exploded), where and how fast it left the hand, and whether
/// it answers a late joiner's request.
/// </summary>
public class GrenadeInfo
{
    public int ID;
    public int playerHostID;
    public int state;
    public int weaponNo;
    public bool isRetrieveInfo;
    public Vector3 position;
    public Vector3 velocity;

    /// <summary>
    /// The keys must match those read back in UnHashInfo.
    /// </summary>
    public Hashtable GetHashInfo()
    {
        Hashtable info = new Hashtable();
        info.Add("ID", ID);
        info.Add("PHID", playerHostID);
        info.Add("ST", state);
        info.Add("W", weaponNo);
        info.Add("R", isRetrieveInfo);
        info.Add("P", position);
        info.Add("V", velocity);
        return info;
    }

    public void UnHashInfo(Hashtable info)
    {
        ID = (int)info["ID"];
        playerHostID = (int)info["PHID"];
        state = (int)info["ST"];
        weaponNo = (int)info["W"];
        isRetrieveInfo = (bool)info["R"];
        position = (Vector3)info["P"];
        velocity = (Vector3)info["V"];
    }

    public GrenadeInfo Clone()
    {
        return (GrenadeInfo)MemberwiseClone();
    }
}
