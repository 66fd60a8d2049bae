using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The match: its type, its players and their state, and the match-wide parameters. On start it
/// connects and joins the room of its match type, shows the team choice, and spawns the local
/// player on the chosen side; a dead player respawns when the respawn menu says so.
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
        /// <summary>
        /// Seconds a round lasts.
        /// </summary>
        public float roundTime;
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
    [System.Serializable]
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
    /// <summary>
    /// The player as PhotonNetwork.Instantiate finds it by name, and where each team spawns.
    /// </summary>
    public GameObject playerPrefab;
    public List<Transform> spawnPointsCT = new List<Transform>();
    public List<Transform> spawnPointsTR = new List<Transform>();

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

    void Start()
    {
        ApplicationController.Instance.gameMode = ApplicationController.GameMode.RealtimeMatch;
        PhotonNetwork.ConnectUsingSettings(ApplicationController.appVersion);
    }

    void OnConnectedToMaster()
    {
        PhotonNetwork.JoinOrCreateRoom(matchType.ToString(), new RoomOptions(), TypedLobby.Default);
    }

    void OnJoinedRoom()
    {
        playerInfoLocal.playerID = PhotonNetwork.player.ID;
        playerInfo.Add(playerInfoLocal);
        ManagerChat.instance.Initialize();
        ManagerChat.instance.RetrieveMessages();
        ApplicationController.UI_playMenu.gameObject.SetActive(true);
        OnSelectTeam();
    }

    /// <summary>
    /// A team card was picked: the HUD starts, the round starts with its first player, and the
    /// player, named as its profile by now, joins its side there; a banner names the match and side.
    /// </summary>
    public void OnTeamSelected()
    {
        playerInfoLocal.side = playerInfoLocal.sidePrefered;
        SetPlayerInfo();
        ApplicationController.UI_playMenu.Initialize();
        if (matchInfo.roundState == RoundState.Waiting) {
            matchInfo.roundState = RoundState.Running;
            matchInfo.timeRoundStarted = PhotonNetwork.time;
        }
        Spawn();
        UI_InfoPanel banner = UI_WindwosManager.instance.infoPanel;
        banner.text1.text = matchType.ToString();
        banner.text2.text = playerInfoLocal.side.ToString();
        banner.Show();
    }

    /// <summary>
    /// The first time the local player is instantiated and handed to the camera and the play menu;
    /// each time it is put at a spawn point of its side, enabled and given its loadout, and the
    /// spawn protection counts down the lock time.
    /// </summary>
    void Spawn()
    {
        List<Transform> points = playerInfoLocal.side == PlayerSide.CT ? spawnPointsCT : spawnPointsTR;
        Transform point = points[Random.Range(0, points.Count)];
        if (pController == null) {
            pController = PhotonNetwork.Instantiate(playerPrefab.name, point.position, point.rotation, 0).GetComponent<PlayerController>();
            pController.playerInfo = playerInfoLocal;
            pController.camController = CameraController.instance;
            pController.inputTouchScreen = ApplicationController.UI_playMenu.UI_controls.inputTouchScreen;
            CameraController.instance.pC = pController;
            ApplicationController.UI_playMenu.pController = pController;
        }
        pController.transform.position = point.position;
        pController.transform.rotation = point.rotation;
        pController.Enable();
        if (playerInfoSettable.weaponNo2 > 0) pController.SetWeapon(playerInfoSettable.weaponNo2);
        if (playerInfoSettable.weaponNo1 > 0) pController.SetWeapon(playerInfoSettable.weaponNo1);
        CameraController.instance.OnPlayerRespawn();
        UI_WindwosManager.instance.panelUntouch.Show(curMatchParam.timeLockPlayer);
        currentState = GCState.GameMode;
    }

    /// <summary>
    /// A local player with no health left is out until respawned, after the lock time of the match;
    /// the other side scores the kill.
    /// </summary>
    void Update()
    {
        if (currentState == GCState.GameMode && pController.playerInfo.hp == 0) {
            currentState = GCState.Menu;
            pController.Disable();
            PlayerSide scorer = playerInfoLocal.side == PlayerSide.CT ? PlayerSide.TR : PlayerSide.CT;
            if (scorer == PlayerSide.CT) matchInfo.roundPointsCT++; else matchInfo.roundPointsTR++;
            ManagerNotification.instance.ShowShortNotification(scorer + " +1", 2f);
            ApplicationController.UI_playMenu.UI_respawnMenu.Show((int)curMatchParam.timeLockPlayer, true);
        }
        if (respawnInfo.isToRespawn) {
            respawnInfo.isToRespawn = false;
            Spawn();
        }
        if (matchInfo.roundState == RoundState.Running) UpdateRound();
    }

    /// <summary>
    /// The running round: its time left, each side's players and those alive, the time and scores
    /// of the play menu, a warning each frame of its last ten seconds. It ends when the time is up
    /// or a side has the round's points, with the winner in the middle of the screen.
    /// </summary>
    void UpdateRound()
    {
        matchInfo.leftTime = Mathf.Max(0f, curMatchParam.roundTime - (float)(PhotonNetwork.time - matchInfo.timeRoundStarted));
        matchInfo.CT = playerInfo.FindAll(p => p.side == PlayerSide.CT).Count;
        matchInfo.TR = playerInfo.Count - matchInfo.CT;
        matchInfo.curCT = playerInfo.FindAll(p => p.side == PlayerSide.CT && p.isPlaying).Count;
        matchInfo.curTR = playerInfo.FindAll(p => p.side == PlayerSide.TR && p.isPlaying).Count;
        PlayMenu playMenu = ApplicationController.UI_playMenu.GetComponent<PlayMenu>();
        playMenu.SetTimeLeft(matchInfo.leftTime);
        playMenu.SetCTScore(matchInfo.roundPointsCT);
        playMenu.SetTScore(matchInfo.roundPointsTR);
        if (matchInfo.leftTime < 10f) {
            UI_WindwosManager.instance.textWarning.SetText("Round ends", (int)matchInfo.leftTime + "", "");
        }
        if (matchInfo.leftTime == 0f || Mathf.Max(matchInfo.roundPointsCT, matchInfo.roundPointsTR) >= curMatchParam.roundPoints) {
            matchInfo.roundState = RoundState.Finished;
            playMenu.ShowMessage(matchInfo.roundPointsCT == matchInfo.roundPointsTR ? "Draw" : (matchInfo.roundPointsCT > matchInfo.roundPointsTR ? "CT" : "TR") + " wins");
        }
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
