/*
 * Shows the top four online players, refreshed at most every 0.2 seconds after the play menu
 * initializes it. Initialize hides the board for flag matches and sets each item to show points or
 * weapon. TraceState keeps only online players, sorts them by the measure for the match type, and
 * writes place, avatar, and either points or weapon progress to each item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_LeaderBoard : MonoBehaviour {

	public enum State
	{
		Enabled, Disabled
	}
	public GameObject liderBoardPanelGO;
	public List<UI_LeaderBoardItem> listItems;

	State state = State.Disabled;
	float timeFix = 0f;

	void Awake()
	{
		// Initialize runs when the play menu raises onInitialize. Until then state stays Disabled
		// and Update does nothing.
		Singleton<UI_PlayMenuController>.Instance.onInitialize += Initialize;
	}

	public void Initialize()
	{
		gameObject.SetActive(true);
		state = State.Enabled;

		if (GameController.instance.matchType == MatchType.Flag)
		{
			gameObject.SetActive(false);
			state = State.Disabled;
			return;
		}

		foreach(UI_LeaderBoardItem item in listItems)
		{
			if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
			{
				item.SetType(UI_LeaderBoardItem.Type.Weapon);
			}

			if (GameController.instance.matchType == MatchType.TDM)
			{
				item.SetType(UI_LeaderBoardItem.Type.Point);
			}
		}
	}

	void Start () {
	}

	/// <summary>
	/// Sorts in descending order, so the higher value comes first. Ties have no fixed order because
	/// List.Sort is not stable.
	/// </summary>
	public static int CompareByPoint(PlayerInfo a, PlayerInfo b)
	{
		if (a.points > b.points)
			return -1;

		if (a.points < b.points)
			return 1;

		return 0;
	}

	public static int CompareByKills(PlayerInfo a, PlayerInfo b)
	{
		if (a.kills > b.kills)
			return -1;
		
		if (a.kills < b.kills)
			return 1;
		
		return 0;
	}

	public void TraceState()
	{
		List<PlayerInfo> curInfo = new List<PlayerInfo> ();

		foreach(PlayerInfo info in GameController.instance.playerInfo)
		{
			if (info.isOnline)
				curInfo.Add(info);
		}

		if (GameController.instance.matchType == MatchType.TDM)
		{
			curInfo.Sort(CompareByPoint);
		}

		if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
		{
			curInfo.Sort(CompareByKills);
		}

		int i = 0;
		// listItems needs at least four entries. Slots past the number of online players are
		// hidden, and places are 1-based.
		for (i = 0; i < 4; i ++) {
			if (i < curInfo.Count) {
				PlayerInfo info = curInfo[i];
				info.placeOnLiderboard = i + 1;
				if (!listItems [i].gameObject.activeSelf) {
					listItems [i].gameObject.SetActive (true);
				}

				listItems[i].SetPlayerInfo(info.side, info.placeOnLiderboard, info.isPlaying, GameController.instance.playerInfoLocal.playerID == info.playerID);

				if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
				{
					// Weapon progress is set only when a weapon is found for this kill count and
					// side. Otherwise the item keeps its earlier icon and fill.
					ControllerPlayerMatchInfo.ARMWeaponInfo wInfo = ControllerPlayerMatchInfo.Instance.GetWeaponByKills(info.kills, info.side);
					if (wInfo != null)
					{
						listItems[i].SetWeaponProgress(wInfo.weaponNO, wInfo.progress);
					}
				}

				if (GameController.instance.matchType == MatchType.TDM)
				{
					listItems[i].SetPlayerPoints(info.points);
				}
			} else {
				if (listItems[i].gameObject.activeSelf)
					listItems[i].gameObject.SetActive(false);
			}
		}
	}

	void Update ()
	{
		if (state == State.Enabled) {
			// timeFix starts at 0, so the first refresh runs on the first enabled frame after 0.2
			// seconds of game time.
			if ((Time.time - timeFix) > 0.2f) {
			
				TraceState();
			
				timeFix = Time.time;
			}
		}
	}
}
