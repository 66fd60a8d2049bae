using ExitGames.Client.Photon;

/// <summary>
/// The GameController's network channel: chat and flag messages go out as RPCs and come back to
/// ManagerChat and ControllerFlag.
/// </summary>
public class GCChannel : Photon.MonoBehaviour
{
    /// <summary>
    /// A null target means every player, the sender included.
    /// </summary>
    public void SendChatMessage(ChatMessage msg, PhotonPlayer target)
    {
        if (target == null) {
            photonView.RPC("RecieveChatMessage", PhotonTargets.All, msg.GetInfoHashed());
        } else {
            photonView.RPC("RecieveChatMessage", target, msg.GetInfoHashed());
        }
    }

    [PunRPC]
    void RecieveChatMessage(Hashtable hashtable)
    {
        ManagerChat.instance.RecieveMessage(ChatMessage.GetInfoUnhashed(hashtable));
    }

    /// <summary>
    /// A player who joins late asks the master for the chat lines sent after that time.
    /// </summary>
    public void RetrieveChatInfo(double time)
    {
        photonView.RPC("SendChatInfo", PhotonTargets.MasterClient, time);
    }

    [PunRPC]
    void SendChatInfo(double time, PhotonMessageInfo info)
    {
        ManagerChat.instance.SendMessages(info.sender, time);
    }

    public void RetrieveChatInfoFinished(PhotonPlayer target)
    {
        photonView.RPC("ChatInfoFinished", target);
    }

    [PunRPC]
    void ChatInfoFinished()
    {
        ManagerChat.instance.OnRetriveFinished();
    }

    /// <summary>
    /// A player's owner tells every client of its death: who killed it, with which weapon and skin,
    /// and whether by the head.
    /// </summary>
    public void SendKill(int killerID, int victimID, int weaponNo, int skinNO, bool isHeadShot)
    {
        photonView.RPC("RecieveKill", PhotonTargets.All, killerID, victimID, weaponNo, skinNO, isHeadShot);
    }

    [PunRPC]
    void RecieveKill(int killerID, int victimID, int weaponNo, int skinNO, bool isHeadShot)
    {
        GameController.instance.OnPlayerKilled(killerID, victimID, weaponNo, skinNO, isHeadShot);
    }

    public void SendFlagInfo(FlagInfo flagInfo)
    {
        photonView.RPC("RecieveFlagInfo", PhotonTargets.All, flagInfo.GetInfoHashed());
    }

    [PunRPC]
    void RecieveFlagInfo(Hashtable hashtable)
    {
        ControllerFlag.instance.OnFlagInfoRecived(FlagInfo.GetUnhashedInfo(hashtable));
    }
}
