using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The match: its type, its players and their state, and the match-wide parameters.
/// </summary>
public class GameController : MonoBehaviour
{
    public enum RoundState
    {
        Waiting,
        Running,
        Finished
    }

    [System.Serializable]
    public class MatchParameters
    {
        public float timeLockPlayer;
        public int roundPoints;
    }

    /// <summary>
    /// Set by the respawn menu when the player asks to respawn.
    /// </summary>
    public class RespawnInfo
    {
        public bool isToRespawn;
    }

    /// <summary>
    /// The loadout the local player chose: weapon numbers of the two slots, 0 or less for none.
    /// </summary>
    public class PlayerInfoSettable
    {
        public int weaponNo1;
        public int weaponNo2;
    }

    public static GameController instance;
    public static int playerCount = 2;

    public MatchType matchType;
    public MatchParameters curMatchParam = new MatchParameters();
    public MatchInfo matchInfo = new MatchInfo();
    public GCState currentState = GCState.Menu;
    public List<PlayerInfo> playerInfo = new List<PlayerInfo>();
    public PlayerInfo playerInfoLocal = new PlayerInfo();
    public RespawnInfo respawnInfo = new RespawnInfo();
    public PlayerInfoSettable playerInfoSettable = new PlayerInfoSettable();
    public GCChannel gChannel;

    private PlayerController playerController;

    public PlayerController pController
    {
        get { return playerController; }
        set { playerController = value; }
    }

    void Awake()
    {
        instance = this;
    }

    public PlayerInfo GetPlayerInfo(int playerID)
    {
        return playerInfo.Find(info => info.playerID == playerID);
    }

    public PlayerController GetPlayerControllerByPID(int playerID)
    {
        foreach (PlayerController controller in FindObjectsOfType<PlayerController>()) {
            if (controller.playerInfo != null && controller.playerInfo.playerID == playerID) {
                return controller;
            }
        }
        return null;
    }

    public void SetPlayerInfo()
    {
        playerInfoLocal.name = ManagerProfile.instance.name;
    }

    public void OnSelectTeam()
    {
        currentState = GCState.Menu;
        ApplicationController.UI_playMenu.EnableCanvasGroup(CanvasGroupType.TeamSelectMenu);
    }

    public void OnExit()
    {
        PhotonNetwork.LeaveRoom();
        Application.LoadLevel("Armory");
    }

    public bool StartMatchFriends()
    {
        return PhotonNetwork.isMasterClient && playerInfo.Count >= 2;
    }

    /// <summary>
    /// The master's final word on a flag: every client applies it with its send type.
    /// </summary>
    public void SetFlagInfo(FlagInfo flagInfo, string sendType)
    {
        ControllerFlag.instance.OnFinalInfoRecieved(flagInfo, sendType);
    }

    public void OnFlagCaptured(FlagInfo flagInfo)
    {
    }

    /// <summary>
    /// The player accepted the video between matches.
    /// </summary>
    public void VideoAdsShowClicked()
    {
        if (Singleton<VideoAdsManagerController>.Instance.IsReady()) {
            Singleton<VideoAdsManagerController>.Instance.ShowVideoAds("BetweenMatch", result => { });
        } else {
            Singleton<VideoAdsManagerController>.Instance.LogUnavailable("BetweenMatch");
        }
    }
}
