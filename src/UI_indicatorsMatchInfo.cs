/*
 * Match score header. On play menu initialization it shows the timer, the score background and the
 * point texts for flag and TDM matches. For ARM and sniper duel it hides them along with the
 * last-weapon mark. Each frame it turns on the points panel once for TDM or flag matches, then
 * writes the round point target and each side's round points.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_indicatorsMatchInfo : MonoBehaviour
{
	
	public UI_IndicatorsController UI_indicators;

	private GameController GC;

	public GameObject flagPanel;


	// score
	public Text scoreCT;
	public Text scoreTR;

	// FreeForAll
	public Text pointsCT;
	public Text pointsTR;
	public Text pointsCT_overall;
	public Text pointsTR_overall;
	public Text pointsCT_div;
	public Text pointsTR_div;


	public GameObject ARM_lastWeapon;

	public GameObject pointsPanel;
	
	[SpaceAttribute(30f)]
	[HeaderAttribute("Match Stats Panels")]

	public GameObject timer;
	public GameObject timerBack;
	public GameObject scoreBackground;

	private bool isPointsPanelEnabled;

	#region custom

	public void Initialize()
	{
		if (GameController.instance.matchType == MatchType.Flag || GameController.instance.matchType == MatchType.TDM)
		{
			// The flag panel is shown only for Flag matches, and TDM turns it off.
			flagPanel.SetActive((GameController.instance.matchType == MatchType.Flag));
			scoreBackground.SetActive(true);
			timer.SetActive(true);
			timerBack.SetActive(true);
			pointsTR_div.enabled = true;
			pointsCT_div.enabled = true;
			pointsTR_overall.enabled = true;
			pointsTR.enabled = true;
			pointsCT_overall.enabled = true;
			pointsCT.enabled = true;
		}

		if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
		{
			scoreBackground.SetActive(false);
			ARM_lastWeapon.SetActive(false);
			timer.SetActive(false);
			timerBack.SetActive(false);
			pointsTR_div.enabled = false;
			pointsCT_div.enabled = false;
			pointsTR_overall.enabled = false;
			pointsTR.enabled = false;
			pointsCT_overall.enabled = false;
			pointsCT.enabled = false;
		}
	}

	/// <summary>
	/// Shows the last-weapon mark that Initialize hides for ARM and sniper duel.
	/// </summary>
	public void OnGetLastWeapon()
	{
		ARM_lastWeapon.SetActive(true);
	}

	void Awake()
	{
		Singleton<UI_PlayMenuController>.Instance.onInitialize += Initialize;
	}

	void Start()
	{
		GC = UI_indicators.GC;
	}

	void Update()
	{
		// GC is read again from the static instance every frame, which replaces the value taken in
		// Start.
		GC = GameController.instance;

		if (GameController.instance != null) 
		{
			if (GC.matchType == MatchType.TDM || GC.matchType == MatchType.Flag)
			{
				if (!isPointsPanelEnabled)
				{
					isPointsPanelEnabled = true;
					pointsPanel.SetActive(true);
				}

				// Both sides show the same target, mp.roundPoints. The current points come from
				// matchInfo, which has to be non-null here.
				GameController.MatchParameters mp = GameController.instance.curMatchParam;
				pointsCT_overall.text = pointsTR_overall.text = string.Empty + mp.roundPoints;
				pointsCT.text = string.Empty + GC.matchInfo.roundPointsCT;
				pointsTR.text = string.Empty + GC.matchInfo.roundPointsTR;
			}
		}
	}

	#endregion
}
