/*
 * Shows up to three match winners with their names, rank icons and points, read from the match
 * data each time the panel is shown. Show fills one row per winner, hides the rows with no winner,
 * and hands the panel to the window manager with an eight-second lifetime.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine.UI;

public class UI_ARMWinnersPanel : UI_Window 
{
	public Text playerName_1;
	public Text playerName_2;
	public Text playerName_3;

	public Text addPoints_1;
	public Text addPoints_2;
	public Text addPoints_3;

	public GameObject rankPlaceholder_1;
	public GameObject rankPlaceholder_2;
	public GameObject rankPlaceholder_3;

	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;

    private void Init()
    {
    }

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public override void Show()
    {
		GameController game = GameController.instance;

    	List<PlayerInfo> playerInfos = new List<PlayerInfo>();

    	// The winner table is keyed by place 1, 2 and 3, and each value is cast to int as a player
    	// id. Entry 1 must exist, and a count of n expects keys 1 to n to be present.
    	Hashtable addData = (Hashtable) game.matchInfo.addDataARM["WINLIST"];

    	playerInfos.Add(game.GetPlayerInfo((int)addData[1]));
    	if(addData.Count > 1)
    		playerInfos.Add(game.GetPlayerInfo((int)addData[2]));    	
    	if(addData.Count > 2)
    		playerInfos.Add(game.GetPlayerInfo((int)addData[3]));

		panel1.SetActive(true);
    	playerName_1.text = playerInfos[0].name;
    	// First place gets 70 percent of its points, truncated by the int cast: 99 points shows
    	// 69.
    	addPoints_1.text = string.Empty + (int)(playerInfos[0].points * 0.7f);

    	// The placeholder field is replaced by whatever object GetRankIconAttached returns.
    	rankPlaceholder_1 = Rank.GetRankIconAttached(rankPlaceholder_1, ManagerProfile.instance.GetRankByNo(playerInfos[0].rank));

    	if(playerInfos.Count > 1)
    	{
    		panel2.SetActive(true);
			playerName_2.text = playerInfos[1].name;
			// Second place shows 30 percent and third 10 percent, so 50 points reads 15 and 5.
			addPoints_2.text = string.Empty +(int) (playerInfos[1].points * 0.3f);
    		rankPlaceholder_2 = Rank.GetRankIconAttached(rankPlaceholder_2, ManagerProfile.instance.GetRankByNo(playerInfos[1].rank));
    	}
    	else
    		panel2.SetActive(false);

    	if(playerInfos.Count > 2)
    	{

			panel3.SetActive(true);
			playerName_3.text = playerInfos[2].name;
    		addPoints_3.text = string.Empty + (int)(playerInfos[2].points * 0.1f);
    		rankPlaceholder_3 = Rank.GetRankIconAttached(rankPlaceholder_3, ManagerProfile.instance.GetRankByNo(playerInfos[2].rank));
    	}
    	else
    		panel3.SetActive(false);
		
		// UI_Window.Update hides the panel once eight seconds have passed from this call.
		SetWindowLifetime(8f);
		base.Show();
    }

    public override void Hide()
    {
    	base.Hide();
    }

    public override void Update()
    {
    	base.Update();
    }
}
