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
        /// Seconds a round lasts, and the vote for the next map after it.
        /// </summary>
        public float roundTime;
        public float voteTime;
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
    /// <summary>
    /// A friends' match waits for the master to start it; the maps of the vote that ends a match.
    /// </summary>
    public bool isFriendsMatch;
    public SelectNextMapPresenter selectNextMap;
    public List<MapInfo> maps = new List<MapInfo>();

    private PlayerController playerController;
    private double voteEndTime;

    /// <summary>
    /// An arms race or a sniper duel: a player's kills move it along its chain of weapons to the win.
    /// </summary>
    bool isKillsRace
    {
        get { return matchType == MatchType.ARM || matchType == MatchType.SniperDuel; }
    }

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
        selectNextMap.OnPlayerSelectEvent += slot => PhotonNetwork.SetPlayerCustomProperties(new Hashtable { { "V", slot } });
    }

    void OnConnectedToMaster()
    {
        PhotonNetwork.JoinOrCreateRoom(matchType.ToString(), new RoomOptions(), TypedLobby.Default);
    }

    void OnJoinedRoom()
    {
        playerInfoLocal.playerID = PhotonNetwork.player.ID;
        playerInfo.Add(playerInfoLocal);
        ControllerBehaviourGrenade.instance.channel = gChannel;
        ControllerBehaviourGrenade.instance.RetrieveInfo();
        if (matchType == MatchType.Flag) {
            ControllerFlag.instance.Initialize();
            ControllerFlag.instance.OnSceneInitilized();
            if (PhotonNetwork.isMasterClient) {
                SetFlagInfo(ControllerFlag.instance.GetFlagInfoCT(), string.Empty);
                SetFlagInfo(ControllerFlag.instance.GetFlagInfoTR(), string.Empty);
            }
        }
        foreach (PhotonPlayer other in PhotonNetwork.otherPlayers) OnPhotonPlayerConnected(other);
        ManagerChat.instance.Initialize();
        ManagerChat.instance.RetrieveMessages();
        ApplicationController.UI_playMenu.gameObject.SetActive(true);
        OnSelectTeam();
    }

    /// <summary>
    /// A team card was picked: the HUD and the kill feed start, the round starts with its first
    /// player (a friends' match waits for the master's start), and the player, named as its profile
    /// by now, joins its side there and tells the others; a banner names the match and side.
    /// </summary>
    public void OnTeamSelected()
    {
        playerInfoLocal.side = playerInfoLocal.sidePrefered;
        SetPlayerInfo();
        PhotonNetwork.SetPlayerCustomProperties(new Hashtable { { "S", (int)playerInfoLocal.side } });
        ApplicationController.UI_playMenu.Initialize();
        ApplicationController.UI_playMenu.EnableCanvasGroup(CanvasGroupType.MatchLog);
        if (matchInfo.roundState == RoundState.Waiting) {
            if (isFriendsMatch) {
                ApplicationController.UI_playMenu.panelFrindsWait.Show();
            } else if (PhotonNetwork.isMasterClient) {
                StartRound();
            }
        }
        Spawn();
        UI_InfoPanel banner = UI_WindwosManager.instance.infoPanel;
        banner.text1.text = matchType.ToString();
        banner.text2.text = playerInfoLocal.side.ToString();
        banner.Show();
    }

    /// <summary>
    /// The first time the local player is instantiated and handed to the camera and the play menu,
    /// and the camera plays the match's start; each time it is put at a spawn point of its side,
    /// enabled and given its loadout, the camera's colour grade fades in unblurred, and the spawn
    /// protection counts down the lock time.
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
            CameraController.instance.GetComponent<CameraPlayerEffects>().PlayMatchStartedEffect();
        }
        pController.transform.position = point.position;
        pController.transform.rotation = point.rotation;
        pController.Enable();
        if (isKillsRace) {
            SetARMWeapon(false);
        } else {
            if (playerInfoSettable.weaponNo2 > 0) pController.SetWeapon(playerInfoSettable.weaponNo2);
            if (playerInfoSettable.weaponNo1 > 0) pController.SetWeapon(playerInfoSettable.weaponNo1);
        }
        CameraController.instance.OnPlayerRespawn();
        CameraController.instance.GetComponent<RespawnEffect>().ApplyEffect();
        CameraController.instance.GetComponent<CameraBlur>().b = false;
        UI_WindwosManager.instance.panelUntouch.Show(curMatchParam.timeLockPlayer);
        currentState = GCState.GameMode;
    }

    /// <summary>
    /// The respawn menu's request respawns the player; the round runs, then the vote.
    /// </summary>
    void Update()
    {
        if (respawnInfo.isToRespawn) {
            respawnInfo.isToRespawn = false;
            Spawn();
        }
        if (matchInfo.roundState == RoundState.Running) UpdateRound();
        if (voteEndTime > 0) UpdateVote();
    }

    /// <summary>
    /// A kill, as the victim's owner tells every client: the killer's kills and points (a headshot
    /// 3 more), the victim out, a point for the killer's side, the kill feed, the victim's death
    /// sound. The local killer sees the headshot bonus and in an arms race or sniper duel moves on; the local victim
    /// is out until respawned, after the lock time of the match, and sees who killed it meanwhile
    /// through the camera's blurred death effect.
    /// </summary>
    public void OnPlayerKilled(int killerID, int victimID, int weaponNo, int skinNO, bool isHeadShot)
    {
        PlayerInfo killer = GetPlayerInfo(killerID);
        PlayerInfo victim = GetPlayerInfo(victimID);
        killer.kills++;
        killer.points += isHeadShot ? 4 : 1;
        victim.deaths++;
        victim.isPlaying = false;
        if (PhotonNetwork.isMasterClient) {
            if (killer.side == PlayerSide.CT) matchInfo.roundPointsCT++; else matchInfo.roundPointsTR++;
            PhotonNetwork.room.SetCustomProperties(matchInfo.GetInfoHashed());
        }
        ManagerNotification.instance.ShowShortNotification(killer.side + " +1", 2f);
        ApplicationController.UI_playMenu.UI_matchLog.SetLog(killer, victim, weaponNo, isHeadShot);
        PlayerController victimPlayer = GetPlayerControllerByPID(victimID);
        if (victimPlayer != null) victimPlayer.GetComponent<PlayerSoundEffects>().PlayDeathSound();
        if (killer == playerInfoLocal) {
            if (isHeadShot) UI_WindwosManager.instance.panelHeadshoot.Show();
            if (isKillsRace) SetARMWeapon(true);
        }
        if (victim == playerInfoLocal) {
            currentState = GCState.Menu;
            CameraController.instance.GetComponent<CameraPlayerEffects>().PlayDeathEffect();
            CameraController.instance.GetComponent<CameraBlur>().b = true;
            pController.Disable();
            ApplicationController.UI_playMenu.UI_respawnMenu.Show((int)curMatchParam.timeLockPlayer, true);
            UI_WindwosManager.instance.panelPlayerKilled.SetWindowLifetime(curMatchParam.timeLockPlayer);
            UI_WindwosManager.instance.panelPlayerKilled.Show(killer, weaponNo, skinNO);
        }
    }

    /// <summary>
    /// Arms race and sniper duel: the local player holds the weapon its kills have reached, with the progress to the
    /// next. A kill that reaches the next one shows the old and the new; the last one shows its
    /// panels, and each kill with it counts towards the win.
    /// </summary>
    void SetARMWeapon(bool isKill)
    {
        ControllerPlayerMatchInfo chain = ControllerPlayerMatchInfo.Instance;
        ControllerPlayerMatchInfo.ARMWeaponInfo info = chain.GetWeaponByKills(playerInfoLocal.kills, playerInfoLocal.side);
        if (info == null) return;
        bool isLast = info.weaponNO == chain.Chain[chain.Chain.Count - 1];
        if (!isKill || info.progress == 0f) {
            if (isKill) UI_WindwosManager.instance.panelNextWeapon.OnNextWeaponGot(pController.gun.weaponInfo.weaponNO, info.weaponNO);
            pController.SetWeapon(info.weaponNO);
            UI_NextWeaponPanel.instance.SetWeapon(info.weaponNO);
            if (isLast) {
                UI_NextWeaponPanel.instance.OnLastWeaponGot();
                ApplicationController.UI_playMenu.UI_indicatorsMatchInfo.OnGetLastWeapon();
            }
        } else if (isLast) {
            UI_NextWeaponPanel.instance.OnKilledWithLastWeapon(playerInfoLocal.kills % chain.killsPerWeapon, chain.killsPerWeapon);
        }
        UI_NextWeaponPanel.instance.SetFillAmount(info.progress);
    }

    /// <summary>
    /// The master starts the round for every client.
    /// </summary>
    void StartRound()
    {
        matchInfo.roundState = RoundState.Running;
        matchInfo.timeRoundStarted = PhotonNetwork.time;
        PhotonNetwork.room.SetCustomProperties(matchInfo.GetInfoHashed());
    }

    /// <summary>
    /// The running round: its time left, each side's players and those alive, the time and scores
    /// of the play menu, a warning each frame of its last ten seconds. The master ends it when the
    /// time is up or a side has the round's points (in an arms race or sniper duel, a player is past the last
    /// weapon: the three with most kills win), and shares it each second and at its end.
    /// </summary>
    void UpdateRound()
    {
        int seconds = (int)matchInfo.leftTime;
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
        if (!PhotonNetwork.isMasterClient) return;
        bool isWon = isKillsRace
            ? playerInfo.Exists(p => ControllerPlayerMatchInfo.Instance.GetWeaponByKills(p.kills, p.side) == null)
            : Mathf.Max(matchInfo.roundPointsCT, matchInfo.roundPointsTR) >= curMatchParam.roundPoints;
        if (matchInfo.leftTime == 0f || isWon) {
            matchInfo.roundState = RoundState.Finished;
            if (isKillsRace) {
                List<PlayerInfo> ranking = new List<PlayerInfo>(playerInfo);
                ranking.Sort(UI_LeaderBoard.CompareByKills);
                Hashtable winners = new Hashtable();
                for (int i = 0; i < Mathf.Min(3, ranking.Count); i++) winners.Add(i + 1, ranking[i].playerID);
                matchInfo.addDataARM["WINLIST"] = winners;
            }
        }
        if (matchInfo.roundState == RoundState.Finished || (int)matchInfo.leftTime != seconds) {
            PhotonNetwork.room.SetCustomProperties(matchInfo.GetInfoHashed());
        }
    }

    /// <summary>
    /// The master's match info read back on every client: a friends' match started hides the wait
    /// list, and a finished round ends the match once.
    /// </summary>
    void OnPhotonCustomRoomPropertiesChanged(Hashtable changed)
    {
        matchInfo.SetInfo(PhotonNetwork.room.customProperties);
        if (matchInfo.roundState == RoundState.Running && ApplicationController.UI_playMenu.panelFrindsWait.gameObject.activeSelf) {
            ApplicationController.UI_playMenu.panelFrindsWait.Hide();
        }
        if (matchInfo.roundState == RoundState.Finished && voteEndTime == 0) EndMatch();
    }

    /// <summary>
    /// The match is over: the winners (an arms race's or sniper duel's podium), the points the player earned added
    /// to the profile, with the rank they reach and then the weapons it opens, and the vote for the
    /// next map.
    /// </summary>
    void EndMatch()
    {
        if (matchType == MatchType.Flag) ControllerFlag.instance.OnMatchEnded();
        if (isKillsRace) {
            UI_WindwosManager.instance.winnersPanel.Show();
        } else {
            ApplicationController.UI_playMenu.GetComponent<PlayMenu>().ShowMessage(matchInfo.roundPointsCT == matchInfo.roundPointsTR ? "Draw" : (matchInfo.roundPointsCT > matchInfo.roundPointsTR ? "CT" : "TR") + " wins");
        }
        PlayerData profile = Singleton<ProfileManager>.Instance.PlayerData;
        int oldRank = profile.Rank;
        int points = profile.Points + playerInfoLocal.points;
        Rank rank = ManagerProfile.instance.ranks.FindLast(r => r.points <= points);
        Singleton<ProfileManager>.Instance.SetPointsAndRank(points, Mathf.Max(oldRank, rank.rankNo));
        if (rank.rankNo > oldRank) {
            List<WeaponData.Name> opened = ManagerProfile.instance.weaponRanks.FindAll(w => w.rankRequired > oldRank && w.rankRequired <= rank.rankNo).ConvertAll(w => w.weapon);
            UI_WindwosManager windows = UI_WindwosManager.instance;
            windows.panelRank.SetEventOnHide(() => {
                if (opened.Count == 0) return;
                windows.weaponUnlockPanel.SetWindowLifetime(3f);
                windows.weaponUnlockPanel.SetWeaponList(opened);
            });
            windows.panelRank.Show(rank);
        }
        int[] ids = new int[maps.Count];
        string[] names = new string[maps.Count];
        for (int i = 0; i < maps.Count; i++) {
            ids[i] = i;
            names[i] = maps[i].presentName;
        }
        selectNextMap.gameObject.SetActive(true);
        selectNextMap.SetMapNames(ids, names);
        voteEndTime = PhotonNetwork.time + curMatchParam.voteTime;
    }

    /// <summary>
    /// The vote counts down; at its end the map with most votes wins, and a moment later the next
    /// match starts there.
    /// </summary>
    void UpdateVote()
    {
        float left = (float)(voteEndTime - PhotonNetwork.time);
        if (!selectNextMap.IsFinished()) {
            selectNextMap.SetTimeLeft(left);
            if (left <= 0f) {
                selectNextMap.Finished();
                selectNextMap.FinallyDetectWinMap();
            }
        } else if (left <= -3f) {
            PhotonNetwork.Disconnect();
            Application.LoadLevel(maps[selectNextMap.GetWinMapId()].name);
        }
    }

    /// <summary>
    /// Another player joins the match under its name; its side comes with its properties.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        playerInfo.Add(new PlayerInfo { playerID = player.ID, name = player.name });
        if (matchType == MatchType.Flag && PhotonNetwork.isMasterClient) ControllerFlag.instance.SendAllInfo();
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        GetPlayerInfo(player.ID).isOnline = false;
    }

    /// <summary>
    /// A player's side, and its vote for the next map: the votes of all players are counted again.
    /// </summary>
    void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        PhotonPlayer player = (PhotonPlayer)playerAndUpdatedProps[0];
        if (player.customProperties["S"] != null) GetPlayerInfo(player.ID).side = (PlayerSide)(int)player.customProperties["S"];
        if (player.customProperties["V"] == null) return;
        int[] votes = new int[maps.Count];
        foreach (PhotonPlayer p in PhotonNetwork.playerList) {
            if (p.customProperties["V"] != null) votes[(int)p.customProperties["V"]]++;
        }
        selectNextMap.SetVoices(votes, (int)(PhotonNetwork.player.customProperties["V"] ?? -1));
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
        PhotonNetwork.playerName = playerInfoLocal.name;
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

    /// <summary>
    /// The master starts a friends' match once its players are in.
    /// </summary>
    public bool StartMatchFriends()
    {
        if (!PhotonNetwork.isMasterClient || playerInfo.Count < playerCount) return false;
        StartRound();
        return true;
    }

    /// <summary>
    /// The master's final word on a flag: kept in the match data that every client reads, and
    /// applied by every client with its send type.
    /// </summary>
    public void SetFlagInfo(FlagInfo flagInfo, string sendType)
    {
        flagInfo.sendType = sendType;
        matchInfo.flagData[PlayerInfo.GetSideNo(flagInfo.side)] = flagInfo.GetInfoHashed();
        PhotonNetwork.room.SetCustomProperties(matchInfo.GetInfoHashed());
        gChannel.SendFinalFlagInfo(flagInfo);
    }

    /// <summary>
    /// The master's count of a flag carried home: a point for the side that took it, shared with
    /// every client; the round ends at its points.
    /// </summary>
    public void OnFlagCaptured(FlagInfo flagInfo)
    {
        if (flagInfo.side == PlayerSide.CT) matchInfo.roundPointsTR++; else matchInfo.roundPointsCT++;
        PhotonNetwork.room.SetCustomProperties(matchInfo.GetInfoHashed());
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
