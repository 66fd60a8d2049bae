/*
 * Carries one flag's state over Photon as a Hashtable with short string keys, so GetInfoHashed and
 * GetUnhashedInfo must use the same keys and codes. Side is sent as 0 for CT and 1 otherwise.
 * State is sent as 1 for Captured, 2 for Dropped and 3 for Placed.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class FlagInfo
{
	public PlayerSide side;
	public FlagController.FlagStates state;
	public int playerHID;
	public Vector3 position;
	public bool isContol;
	public bool isReturned;

	public Hashtable infoHashed;


	public int sendID;
	public double sendTime;
	public string sendType = string.Empty;

	public FlagInfo()
	{

	}

	public Hashtable GetInfoHashed()
	{
		Hashtable fInfo = new Hashtable();
		

		int curSide = side == PlayerSide.CT ? 0 : 1;
		int curState = 0;
		switch(state)
		{
		case FlagController.FlagStates.Captured:
			curState = 1;
			break;
		case FlagController.FlagStates.Dropped:
			curState = 2;
			break;
		case FlagController.FlagStates.Placed:
			curState = 3;
			break;
		}
		fInfo.Add("SD", curSide);
		fInfo.Add("ST", curState);
		fInfo.Add("PHID", playerHID);
		fInfo.Add("P", position);
		fInfo.Add("CN", isContol); 
		fInfo.Add("RN", isReturned); 
		fInfo.Add("ID", sendID); 
		fInfo.Add("SNT", sendType); 
		fInfo.Add("STM", sendTime); 

		return fInfo;
	}

	public static FlagInfo GetUnhashedInfo(Hashtable hashtable)
	{
		FlagInfo fInfo = new FlagInfo();

		object val;
		// TryGetValue leaves val null for a missing key, and unboxing null into int or bool
		// throws, so every key must be present.
		hashtable.TryGetValue("SD", out val); int _side = (int)val;
		hashtable.TryGetValue("ST", out val); int _state = (int)val;
		hashtable.TryGetValue("P", out val); fInfo.position = (Vector3)val;
		hashtable.TryGetValue("PHID", out val); fInfo.playerHID = (int)val;
		hashtable.TryGetValue("CN", out val); fInfo.isContol= (bool)val;
		hashtable.TryGetValue("RN", out val); fInfo.isReturned= (bool)val;
		fInfo.sendID = (int)hashtable["ID"];
		fInfo.sendType = (string)hashtable["SNT"];
		fInfo.sendTime = (double)hashtable["STM"];

		// Any side code other than 0 reads as TR.
		fInfo.side = _side == 0 ? PlayerSide.CT : PlayerSide.TR;

		// A state code outside 1 to 3 leaves state at its default, Captured.
		switch(_state)
		{
		case 1:
			fInfo.state = FlagController.FlagStates.Captured;
			break;
		case 2:
			fInfo.state = FlagController.FlagStates.Dropped;
			break;
		case 3:
			fInfo.state = FlagController.FlagStates.Placed;
			break;
		}

		return fInfo;
	}

	public FlagInfo Clone()
	{
		// This is a shallow copy: value fields are copied, but infoHashed still refers to the same
		// Hashtable.
		return MemberwiseClone() as FlagInfo;
	}
}
