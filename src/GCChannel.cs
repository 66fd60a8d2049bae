using ExitGames.Client.Photon;

/// <summary>
/// The GameController's network channel: chat, flag and grenade messages go out as RPCs and come
/// back to ManagerChat, ControllerFlag and ControllerBehaviourGrenade.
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

    /// <summary>
    /// A flag's change goes to the others; ControllerFlag applies it here itself.
    /// </summary>
    public void SendFlagInfo(FlagInfo flagInfo)
    {
        photonView.RPC("RecieveFlagInfo", PhotonTargets.Others, flagInfo.GetInfoHashed());
    }

    [PunRPC]
    void RecieveFlagInfo(Hashtable hashtable)
    {
        ControllerFlag.instance.OnFlagInfoRecived(FlagInfo.GetUnhashedInfo(hashtable));
    }

    /// <summary>
    /// The master's final word on a flag, with its send type, to every player.
    /// </summary>
    public void SendFinalFlagInfo(FlagInfo flagInfo)
    {
        photonView.RPC("RecieveFinalFlagInfo", PhotonTargets.All, flagInfo.GetInfoHashed());
    }

    [PunRPC]
    void RecieveFinalFlagInfo(Hashtable hashtable)
    {
        FlagInfo flagInfo = FlagInfo.GetUnhashedInfo(hashtable);
        ControllerFlag.instance.OnFinalInfoRecieved(flagInfo, flagInfo.sendType);
    }

    /// <summary>
    /// A grenade's state goes to the others, who take it up or spawn their copy of it.
    /// </summary>
    public void SetGrenadeData(GrenadeInfo grenadeInfo)
    {
        photonView.RPC("RecieveGrenadeData", PhotonTargets.Others, grenadeInfo.GetHashInfo());
    }

    [PunRPC]
    void RecieveGrenadeData(Hashtable hashtable)
    {
        ControllerBehaviourGrenade.instance.SetGrenadeInfo(hashtable);
    }

    /// <summary>
    /// A player who joins late asks the others for the grenades they have in play.
    /// </summary>
    public void RetrieveGrenadeInfo()
    {
        photonView.RPC("SendGrenadeInfo", PhotonTargets.Others);
    }

    [PunRPC]
    void SendGrenadeInfo()
    {
        ControllerBehaviourGrenade.instance.SendAllGrenadeInfo();
    }
}
