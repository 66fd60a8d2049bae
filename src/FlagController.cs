/*
 * Runs one team's flag as a per-frame state machine over Captured, Placed and Dropped, and the
 * flag persists across scene loads. Each state checks the local player's distance to the flag or
 * base. An enemy at a home or dropped flag captures it, a teammate at a dropped flag returns it,
 * and a carrier at the enemy base scores. Local changes are broadcast through
 * ControllerFlag.SendFalgInfo, and remote results arrive in SetFlagInfo. The master client also
 * audits the shared match flag data every frame.
 */
using UnityEngine;
using System.Collections;

public class FlagController : MonoBehaviour {

	public enum FlagStates
	{
		Captured,
		Placed,
		Dropped
	}

	public FlagStates curState = FlagStates.Placed;

	public PlayerSide side;
	public FlagPlaceHolder flagPlaceholder;
	public FlagPlaceHolder flagPlaceholderOpposite;

	public FlagInfo flagInfo;

	public float radiusTrigger;

	string[] includeLayer = new string[] {"LayerD"};

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Initialize()
	{
		flagInfo = GetInfo();
		OnPlaced();
	}
	
	// Use this for initialization
	void Start () {

	}

	
	/// <summary>
	/// Refreshes and returns the single stored FlagInfo, not a copy, so callers that edit it change
	/// the flag's own info.
	/// </summary>
	public FlagInfo GetInfo()
	{
		if(flagInfo == null)
		{
			flagInfo = new FlagInfo();
		}
		flagInfo.side = side;
		flagInfo.state = curState;
		flagInfo.position = transform.position;
		flagInfo.isContol = PhotonNetwork.isMasterClient;

		return flagInfo;
	}

	public void SetFlagInfo(FlagInfo fInfo)
	{
		AppLogger.Log("GOT FLAG INFO   #######  HID   " + flagInfo.playerHID);

		FlagStates newState = fInfo.state;

		// A capture by a known player who cannot take the flag becomes a drop. Because flagInfo is
		// not replaced in that case, the drop uses the previous position.
		if(fInfo.state == FlagStates.Captured)
		{
			if(GameController.instance.GetPlayerControllerByPID(fInfo.playerHID) != null && !GameController.instance.GetPlayerControllerByPID(fInfo.playerHID).canTakeFlag)
			{
				OnDropped();
				return;
			}
		}

		flagInfo = fInfo;

		if(newState == FlagStates.Captured)
		{
			OnCaptured();
			
		}
		else if(newState == FlagStates.Dropped)
		{
			// An already dropped flag moves only if the new spot is more than 2 units away. For
			// example, a shift from (0,0,0) to (1,0,1) is about 1.41, so the flag stays put,
			// though flagInfo still holds the new position.
			if(curState != FlagStates.Dropped || curState == FlagStates.Dropped && Vector3.Distance(transform.position, fInfo.position) > 2)
			{
				OnDropped();
			}
		}
		else if(newState == FlagStates.Placed)
		{
			OnPlaced();
		}
	}

	public void OnCaptured()
	{
		curState = FlagStates.Captured;

		// Records whether the carrier was found. If not, Captured() retries TakeFlag every frame
		// until that player appears.
		isPlacedCharacter = false;

		if(GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID) != null)
		{
			isPlacedCharacter = true;

			GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID).TakeFlag(this);

		}
	}

	bool isPlacedCharacter;

	void Captured()
	{
		if(!isPlacedCharacter)
		{
			if(GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID) != null)
			{
				isPlacedCharacter = true;

				GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID).TakeFlag(this);
			}
		}

		PlayerController localController = GameController.instance.pController;

		if(localController != null && localController.playerInfo.playerID == flagInfo.playerHID)
		{
			if(flagPlaceholderOpposite == null)
				return;

			// Distance is measured from one unit above the carrier's feet to the enemy
			// placeholder.
			if(Vector3.Distance(localController.transform.position + Vector3.up, flagPlaceholderOpposite.flagPlaceHolder_transform.position) < radiusTrigger)
			{
				// Scoring needs the carrier team's own flag to be at home; otherwise the carrier
				// keeps holding this one.
				if(!(side == PlayerSide.CT && ControllerFlag.instance.flagTR.GetInfo().state == FlagStates.Placed ||
				   side == PlayerSide.TR && ControllerFlag.instance.flagCT.GetInfo().state == FlagStates.Placed))
					return;

				curState = FlagStates.Placed;
				
				OnPlaced();
				
				localController.ReleaseFlag();

				flagInfo.isReturned = false;

				ControllerFlag.instance.SendFalgInfo(GetInfo());
			}
		}
	}

	public void OnPlaced()
	{
		AppLogger.Log("flag placing  " + ToString());

		if(GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID) != null)
		{
			GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID).ReleaseFlag();
		}

		curState = FlagStates.Placed;
		transform.parent = null;
		
		if(flagPlaceholder != null)
		{
			transform.position = flagPlaceholder.flagPlaceHolder_transform.position;
			transform.rotation = flagPlaceholder.flagPlaceHolder_transform.rotation;
		}
	}

	void OnDestroy()
	{
		AppLogger.Log("FLAG ID DESTROYED $$$");
	}

	void Placed()
	{
		if(GameController.instance.pController != null)
		{
			PlayerController pController = GameController.instance.pController;

			if(pController.playerInfo.isPlaying && pController.playerInfo.side != side && Vector3.Distance(pController.transform.position + Vector3.up, transform.position) < radiusTrigger)
			{
				curState = FlagStates.Captured;
				flagInfo.playerHID = pController.playerInfo.playerID;
				OnCaptured();

				ControllerFlag.instance.SendFalgInfo(GetInfo());
				AppLogger.Log("flag captured");
			}
		}
	}

	public void OnDropped()
	{
		if(GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID) != null)
		{
			GameController.instance.GetPlayerControllerByPID(flagInfo.playerHID).ReleaseFlag();
		}

		curState = FlagStates.Dropped;
		
		if(flagPlaceholder != null)
		{
			transform.rotation = flagPlaceholder.flagPlaceHolder_transform.rotation;
		}
		
		transform.position = flagInfo.position;
	}

	public void OnPlayerDropped(PlayerController pC, bool isDestroyed)
	{
		curState = FlagStates.Dropped;
	

		// The drop point starts one unit above the carrier. A downward ray of up to 100 units,
		// cast from the flag's current transform and skipping the listed layers, then moves it to
		// one unit above the ground it hits.
		flagInfo.position = pC.transform.position + Vector3.up;



		// These layers are left out of the raycast that finds the ground under the drop point.
		string[] excludedLayers = new string[4];
		excludedLayers[0] = "trigger";
		excludedLayers[1] = "localPlayer";
		excludedLayers[2] = "grenade";
		excludedLayers[3] = "player";

		RaycastHit hit;
		if(CameraController.PhysRaycast(transform.position, Vector3.down, 100, out hit, excludedLayers, includeLayer, true, true))
		{
			flagInfo.position = hit.point + Vector3.up;
		}

		OnDropped();


		// Only the carrier's own client broadcasts the drop, or the master when the carrier object
		// was destroyed.
		if(!pC.isNetworkControlled || (isDestroyed && PhotonNetwork.isMasterClient))
		{
			ControllerFlag.instance.SendFalgInfo(GetInfo());
		}
	}

	void Dropped()
	{
		if(GameController.instance.pController != null)
		{
			PlayerController pController = GameController.instance.pController;

			if(pController.playerInfo.isPlaying && pController.canTakeFlag && 
			   pController.playerInfo.side == side && Vector3.Distance(pController.transform.position + Vector3.up, transform.position) < radiusTrigger)
			{
				curState = FlagStates.Placed;

				flagInfo.isReturned = true;

				OnPlaced();

				ControllerFlag.instance.SendFalgInfo(GetInfo());
				return;
			}
		}

		// Falls through to Placed(), so an enemy can also pick up a dropped flag.
		Placed();
	}

	void FlagStateTrace()
	{
		FlagInfo traceFlagInfo = FlagInfo.GetUnhashedInfo(GameController.instance.matchInfo.flagData[PlayerInfo.GetSideNo(side)] as ExitGames.Client.Photon.Hashtable);


		PlayerInfo pInfo =  GameController.instance.GetPlayerInfo(traceFlagInfo.playerHID);

		if(traceFlagInfo.state == FlagStates.Captured)
		{
			// A carrier who is unknown or offline makes the master drop the flag and broadcast it.
			if(pInfo == null || (pInfo !=null && !pInfo.isOnline))
			{
				OnDropped();
				ControllerFlag.instance.SendFalgInfo(GetInfo());
				return;
			}
		}

		if(traceFlagInfo.state == FlagStates.Dropped)
		{
			// A flag dropped more than 20 seconds of network time ago is sent home and marked as
			// returned.
			if(PhotonNetwork.time - traceFlagInfo.sendTime > 20)
			{
				
				flagInfo.isReturned = true;
				OnPlaced();
				ControllerFlag.instance.SendFalgInfo(GetInfo());
			}
		}
	}

	void Update () {
		
		// Nothing runs until the match holds flag data for this side.
		if(GameController.instance.matchInfo.flagData[PlayerInfo.GetSideNo(side)] == null)
			return;
		
		if(PhotonNetwork.isMasterClient)
		{
			FlagStateTrace();
		}

		switch(curState)
		{
		case FlagStates.Captured:
			
			Captured ();
			
			break;
		case FlagStates.Dropped:
			
			Dropped();
			
			break;
			
		case FlagStates.Placed:
			
			Placed ();
			
			break;
		}
	}
}
