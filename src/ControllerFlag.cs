/*
 * Holds the two team flags and passes their state between this client, the network channel and
 * GameController. Initialize must run first. It takes the channel, spawns the flags once and wires
 * each flag's home placeholder crosswise as the other flag's scoring target. Local changes go out
 * through SendFalgInfo. On arrival the master checks sendID and hands a numbered copy tagged "N"
 * to GameController. Final results reach OnFinalInfoRecieved, which drives the UI and applies the
 * state.
 */
using UnityEngine;

public class ControllerFlag : MonoBehaviour {

	public static ControllerFlag instance;

	GameController GC;

	UI_ShortNotification notification;

	[HideInInspector]
	public FlagController flagCT;
	[HideInInspector]
	public FlagController flagTR;

	[HideInInspector]
	public FlagPlaceHolder flagPlaceHolderCT;
	[HideInInspector]
	public FlagPlaceHolder flagPlaceHolderTR;

	public GameObject ctFlagPrefab;
	public GameObject trFlagPrefab;

	[HideInInspector]
	public GCChannel channel;
	[HideInInspector]
	public bool isInitilized = false;


	public FlagPlaceHolder flagTempPlaceholderCT;
	public FlagPlaceHolder flagTempPlaceholderTR;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		notification = ManagerNotification.instance.playMenu.UI_shortNotification;
		GC = GameController.instance;
	}

	public void Initialize()
	{
		isInitilized = true;

		channel = GameController.instance.gChannel;

		if(flagPlaceHolderCT == null)
		{
			flagPlaceHolderCT = flagTempPlaceholderCT;
			flagPlaceHolderTR = flagTempPlaceholderTR;
		}

		// Flags survive scene loads, so they are spawned only on the first call and reused after
		// that.
		if(flagCT == null)
		{
			flagCT =  Instantiate(ctFlagPrefab).GetComponent<FlagController>();
			flagTR =  Instantiate(trFlagPrefab).GetComponent<FlagController>();
		}

		flagCT.side = PlayerSide.CT;
		flagTR.side = PlayerSide.TR;

		flagCT.flagPlaceholder = flagTR.flagPlaceholderOpposite = flagPlaceHolderCT;
		flagTR.flagPlaceholder = flagCT.flagPlaceholderOpposite = flagPlaceHolderTR;

		flagCT.Initialize();
		flagTR.Initialize();
	}

	public void OnSceneInitilized()
	{
		// Re-finds both placeholders by tag in the newly loaded scene, so the tags must exist
		// there.
		flagPlaceHolderCT = GameObject.FindGameObjectWithTag("FlagPlaceHolderCT").GetComponent<FlagPlaceHolder>();
		flagPlaceHolderTR = GameObject.FindGameObjectWithTag("FlagPlaceHolderTR").GetComponent<FlagPlaceHolder>();
		
		flagCT.flagPlaceholder = flagTR.flagPlaceholderOpposite = flagPlaceHolderCT;
		flagTR.flagPlaceholder = flagCT.flagPlaceholderOpposite = flagPlaceHolderTR;

		// Only flags sitting at home snap to the new placeholders; carried or dropped flags stay
		// where they are.
		if(flagCT.curState == FlagController.FlagStates.Placed)
		{
			flagCT.transform.position = flagPlaceHolderCT.flagPlaceHolder_transform.position;
			flagCT.transform.rotation = flagPlaceHolderCT.flagPlaceHolder_transform.rotation;
		}

		if(flagTR.curState == FlagController.FlagStates.Placed)
		{
			flagTR.transform.position = flagPlaceHolderTR.flagPlaceHolder_transform.position;
			flagTR.transform.rotation = flagPlaceHolderTR.flagPlaceHolder_transform.rotation;
		}
	}

	public void SendAllInfo()
	{
		channel.SendFlagInfo(flagCT.GetInfo());
		channel.SendFlagInfo(flagTR.GetInfo());
	}

	public void OnMatchEnded()
	{
		flagCT.Initialize();
		flagTR.Initialize();
	}

	

	public FlagInfo GetFlagInfoCT()
	{
		return flagCT.GetInfo();
	}

	public FlagInfo GetFlagInfoTR()
	{
		return flagTR.GetInfo();
	}

	public void SendFalgInfo(FlagInfo fInfo)
	{
		fInfo.sendTime = PhotonNetwork.time;

		channel.SendFlagInfo(fInfo);
		// The info is applied locally as well as sent. When fInfo is the flag's own GetInfo()
		// object, OnFlagInfoRecived compares that object with itself, so the sendIDs match.
		OnFlagInfoRecived(fInfo);
	}

	public void OnFlagInfoRecived(FlagInfo fInfo)
	{
		FlagController fController = fInfo.side == PlayerSide.CT ? flagCT : flagTR;
		
		AppLogger.Log("On Flag Inf Rec ### " + fInfo.sendID + " :  " + fController.GetInfo().sendID);

		// Example: the flag holds sendID 4 and info with sendID 4 arrives. The master raises it to
		// 5 and passes a clone tagged "N" on, and the info is applied here. If 3 arrives instead,
		// nothing is applied and the master forwards it unchanged with an empty type.
		if(fController.GetInfo().sendID == fInfo.sendID)
		{
			if(PhotonNetwork.isMasterClient)
			{
				fInfo.sendID++;
				GC.SetFlagInfo(fInfo.Clone(), "N");
			}
			
			fController.SetFlagInfo(fInfo);
		}
		else if(PhotonNetwork.isMasterClient)
		{
			GC.SetFlagInfo(fInfo, string.Empty);
		}
	}

	public void OnFinalInfoRecieved(FlagInfo fInfo, string sendType)
	{
		FlagController fController = fInfo.side == PlayerSide.CT ? flagCT : flagTR;
		
		AppLogger.Log("On Final Flag Inf Rec ### " + fInfo.sendID + "  " + sendType+ "  " + fInfo.state);
		
		if(sendType == "N")
		{
			PlayerInfo localInfo = GameController.instance.playerInfoLocal;

			// A flag back home without the returned mark was carried to the enemy base and scored.
			// Its own team sees a loss. Each client on the other side shows the capture, gains 5
			// points and updates the profile.
			if(fInfo.state == FlagController.FlagStates.Placed && !fInfo.isReturned)
			{
				if(GameController.instance.playerInfoLocal.side == fInfo.side)
				{
					UI_WindwosManager.instance.panelFlagInfo.OnCaptured(false, fInfo.side);
				}
				else
				{
					UI_WindwosManager.instance.panelFlagInfo.OnCaptured(GameController.instance.playerInfoLocal.playerID == fInfo.playerHID, fInfo.side);
					GC.playerInfoLocal.points += 5;
					ManagerProfile.instance.OnFlagCaptured();
				}

				if(PhotonNetwork.isMasterClient)
				{
					GameController.instance.OnFlagCaptured(fInfo);
				}

			}

			if(fInfo.state == FlagController.FlagStates.Dropped && localInfo.side == fInfo.side)
			{
				UI_WindwosManager.instance.panelFlagInfo.OnDropped(fInfo.side);
			}

			if(fInfo.state == FlagController.FlagStates.Captured && localInfo.side == fInfo.side)
			{
				UI_WindwosManager.instance.panelFlagInfo.OnLostFalg();
			}
		}

		fInfo.sendType = string.Empty;

		fController.SetFlagInfo(fInfo);
	}


	
	// Update is called once per frame
	void Update () {
		
	}
}
