/*
 * In-game menu hub that holds the HUD panel references, converts pixels against the canvas height,
 * passes layer show/hide requests to the UI_CanvasGroupController on the same object, and maps
 * Escape and Tab to the pause menu and scoreboard. Awake publishes itself in the static instance
 * and in ApplicationController, persists across scene loads and can wipe PlayerPrefs. Start
 * records the canvas height and hides the menu unless in test mode. Initialize raises
 * onInitialize, then hides the match panels.
 */
using UnityEngine;

public class UI_PlayMenuController : Singleton<UI_PlayMenuController> {

	public delegate void InitializeMethod();
	public static UI_PlayMenuController instance;
	public bool isTestMode;
	public static float referenceHeight;
	private UI_CanvasGroupController canvasGroupController;
	public event InitializeMethod onInitialize;
	
	public bool isToClearCacheData;
	
	public UnityEngine.UI.RawImage screenshotImage;

	public UI_Controls UI_controls;

	public UI_indicatorsMatchInfo UI_indicatorsMatchInfo;
	public UI_IndicatorsController UI_indicators;
	public UI_MatchLogController UI_matchLog;
	public UI_AimController UI_aim;
	public UI_MenuTeamSelect UI_menuTeamSelect;
	public UI_PlayerStatsController playerStats;
	public UI_WeaponBuy UI_weaponBuy;
	public UI_RespawnMenu UI_respawnMenu;
	public UI_FreindsWaitPanel panelFrindsWait;
	public UI_PauseMenu pauseMenu;
	public CameraController camController;
	public GameController GC;
	public InfoPanel infoPanel;
	public InventoryDialog adsDialog;
	public UI_ShortNotification UI_shortNotification;
	public StorePanelController storePanelCartrige;
	public UI_GiftDropPanel giftDropPanel;

	/// <summary>
	/// Both conversions scale by Screen.height against referenceHeight, which is set in Start: with
	/// a 1080 reference and a 540 pixel screen, 270 screen pixels become 540 menu pixels.
	/// </summary>
	public static float ScreenToMenu(float screenPixel)
	{return screenPixel / Screen.height * referenceHeight;}

	public static float MenuToScreen(float menuPixel)
	{return menuPixel / referenceHeight * Screen.height;}

	void Awake () 
	{
		instance = this;
		if(isToClearCacheData)
		{
			// Erases every saved preference for the app each time this object wakes with the flag
			// set.
			PlayerPrefs.DeleteAll();
		}
		DontDestroyOnLoad(this);
		ApplicationController.UI_playMenu = this;

		// Layer requests below require this controller on the same GameObject.
		canvasGroupController = GetComponent<UI_CanvasGroupController>();
	}

	// Use this for initialization
	void Start () {
		RectTransform rt = GetComponent<RectTransform>();
		// Uses this canvas's laid-out height at Start as the unit for the pixel conversions.
		referenceHeight = rt.rect.height;
		AppLogger.Log(referenceHeight);
		
		if (!isTestMode)
		{
			gameObject.SetActive(false);
		}
	}

	public void EnableCanvasGroup(CanvasGroupType type)
	{
		canvasGroupController.Enable(type);
	}

	public void DisableCanvasGroup(CanvasGroupType type)
	{
		canvasGroupController.Disable(type);
	}

	public void Initialize()
	{
		if(onInitialize != null)
		{
			onInitialize();
		}

		// Subscribers run first; then every listed match panel is hidden.
		DisableCanvasGroup(CanvasGroupType.ChatLog);
		DisableCanvasGroup(CanvasGroupType.FriendsWait);
		DisableCanvasGroup(CanvasGroupType.MatchLog);
		DisableCanvasGroup(CanvasGroupType.RespawnMenu);
		DisableCanvasGroup(CanvasGroupType.TeamSelectMenu);
		UI_weaponBuy.SetActive(false);
		DisableCanvasGroup(CanvasGroupType.Window);
		DisableCanvasGroup(CanvasGroupType.PlayerStats);
	}

	public PlayerController pController
	{
		// Set-only: hands the same player controller to the controls, aim and indicators.
		set{
			UI_controls.pController = value;
			UI_aim.pController = value;
			UI_indicators.pController = value;
		}
	}

	public void InitializeMenu()
	{
		UI_controls.InitializeMenu();
	}

	public void OnPauseClicked()
	{
		pauseMenu.Show();
	}

	// Update is called once per frame
	void Update () {
		// Escape opens the pause menu, or closes it when shown: this check alone reads the key,
		// so the pause menu can't close and reopen in one frame.
		if(!pauseMenu.isActive && Input.GetKeyDown(KeyCode.Escape))
		{
			pauseMenu.Show();
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			pauseMenu.OnResumeClicked();
		}

		if(Input.GetKeyDown(KeyCode.Tab))
		{
			// The stats panel shows while Tab is held and hides on release.
			playerStats.SetActive(true);
		}

		if(Input.GetKeyUp(KeyCode.Tab))
		{
			playerStats.SetActive(false);
		}
	}
}
