/*
 * A singleton that arbitrates windows by slot and rank. Windows register by slot in their Awake.
 * ShowWindow activates a window unless a higher rank is showing and queues the windows it
 * displaces. HideWindow brings back the highest-ranked queued window once nothing of equal or
 * higher rank is active. It also keeps the canvas group priority at the smallest priority shown,
 * and OnReset hides a fixed set of panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_WindwosManager : MonoBehaviour 
{
	/// <summary>
	/// The resting canvas group priority. ShowWindow only lowers the group value from here, and
	/// HideWindow sets it back.
	/// </summary>
	public const int DEFAULT_PRIORITY = 6;
	private UI_CanvasGroup canvasGroup;

	public static UI_WindwosManager instance;

    private List<UI_Window> slotUpper;
    private List<UI_Window> slotMiddle;
    private List<UI_Window> slotBottom;
	public UI_TextPanel textNotification;
	public UI_TextPanel textWarning;
	public UI_Dialog dialogDefault1;
	public UI_Dialog dialogDefault2;
	public UI_Dialog dialogDefault3;
    public UI_PlayerStateProfile panelPlayerStatsProfile;
    public UI_PanelRank panelRank;
    public UI_Panel panelTeamWinner;
    public UI_WindowPlayerKilled panelPlayerKilled;
    public UI_HeadshootPanel panelHeadshoot;
    public UI_FlagInfoPanel panelFlagInfo;
    public UI_PanelUntouch panelUntouch;
    public UI_WeaponUnlockPanel weaponUnlockPanel;
    public UI_NextWeaponWindow panelNextWeapon;

    public UI_ARMWinnersPanel winnersPanel;
    public UI_InfoPanel infoPanel;
    public UI_VideoAdsShowPanel videoAdsShowPanel;

	private void Awake()
	{
		// Set in Awake because each window's Awake registers through this instance.
		instance = this;

		canvasGroup = GetComponent<UI_CanvasGroup>();
        canvasGroup.priority = DEFAULT_PRIORITY;

        slotUpper = new List<UI_Window>();
        slotMiddle = new List<UI_Window>();
        slotBottom = new List<UI_Window>();

	}

    public void OnReset()
    {
        // Each Hide also goes through HideWindow, so this pass can bring back a queued window of
        // the same slot.
        dialogDefault2.Hide();
        panelHeadshoot.Hide();
        panelPlayerKilled.Hide();
        panelFlagInfo.Hide();
        textNotification.Hide();
        panelNextWeapon.Hide();
		winnersPanel.Hide();
        infoPanel.Hide();
        videoAdsShowPanel.Hide();

        UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.Window);
    }

    /// <summary>
    /// Each window is filed by its slotType; nothing here removes it again.
    /// </summary>
    public void AddWindow(UI_Window window)
    {
        switch(window.slotType)
        {
            case UI_Window.SlotType.Bottom:
            slotBottom.Add(window); 
            break;

            case UI_Window.SlotType.Middle:
            slotMiddle.Add(window); 
            break;

            case UI_Window.SlotType.Upper:
            slotUpper.Add(window); 
            break;
        }
    }

    /// <summary>
    /// Returns the live list of the window's slot, not a copy.
    /// </summary>
    private List<UI_Window> GetSlot(UI_Window window)
    {
        List<UI_Window> l = new List<UI_Window>();
        switch(window.slotType)
        {
            case UI_Window.SlotType.Bottom:
            l = slotBottom; 
            break;

            case UI_Window.SlotType.Middle:
            l = slotMiddle; 
            break;

            case UI_Window.SlotType.Upper:
            l = slotUpper; 
            break;
        }

        return l;
    }

    public void ShowWindow(UI_Window window)
    {
    	// With the group at 6 and a window of priority 3, the group drops to 3. It stays at 3 when
    	// a priority-8 window follows.
    	canvasGroup.priority = Mathf.Min(window.priority, canvasGroup.priority);


    	List<UI_Window> slot = GetSlot(window);

    	window.isQueued = true;
    	// Active lower-ranked windows in the slot are queued and deactivated; equal ranks stay
    	// active together. An active higher rank leaves this window queued, but windows queued
    	// before that return stay queued. For example, with active ranks 1 then 3 in list order,
    	// showing 2 queues both 1 and 2.
    	// A window whose isOverlayEqual is false queues the equal ranks as well.
    	for(int i=0;i<slot.Count;i++)
        {
        	if (slot[i] != window && slot[i].isActive)
        	{
        		if (slot[i].rank < window.rank || (slot[i].rank == window.rank && !window.isOverlayEqual))
        		{
	                slot[i].isQueued = true;
        			slot[i].SetActive(false);
        		} else
                if(slot[i].rank > window.rank)
                {
                   return;
                }

        	}
        }

        window.SetActive(true);
        window.SetActive(true);
        window.isQueued = false;
        
        AppLogger.Log("enbling canvas DIALOG@@@@@@@@@@ "+window.ToString());
        UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.Window);
    }

    public void HideWindow(UI_Window window)
    {
        AppLogger.Log("hiding window##########");
        // A window hidden while still queued leaves the queue here, so it is not restored later.
        window.isQueued = false;
    	List<UI_Window> slot = GetSlot(window);
        // If a window of a higher or the same rank is still active, nothing is restored and the
        // canvas group stays on.
        bool greaterFound = false;
        for(int i=0; i<slot.Count; i++)
        {
        	if (slot[i] != window && slot[i].isActive && slot[i].rank >= window.rank)
        	{
        		greaterFound = true;
                break;
        	}
        }

        if(!greaterFound)
        {
            AppLogger.Log("greater not found");
            // The layer stays on while a window of another slot is still shown.
            if (!slotUpper.Exists(w => w.isActive) && !slotMiddle.Exists(w => w.isActive) && !slotBottom.Exists(w => w.isActive))
                UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.Window);
            // Back to the resting value, replaced below by the priority of any window brought
            // back.
            canvasGroup.priority = DEFAULT_PRIORITY;

            UI_Window w = null;
            // Starting at -1 means only queued ranks of 0 or more can return. With queued ranks 1
            // and 2, the rank-2 window returns. On equal ranks, the first in list order wins.
            int highestRank = -1;
            for(int i=0;i<slot.Count;i++)
            {
                if(slot[i] != window)
                    if(slot[i].isQueued)
                    {
                        if(slot[i].rank > highestRank)
                        {
                            highestRank = slot[i].rank;
                            w = slot[i];
                        }
                    }
            }

            if(w != null)
            {
                AppLogger.Log("greater 2  found");
                canvasGroup.priority = w.priority;
                // The window returns through SetActive rather than Show, so its animation is not
                // restarted and its lifetime is kept as it was.
                w.SetActive(true);
                w.isQueued = false;
                UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.Window);
            }
        }
    }



	void Start()
    {
    	// The manager's own object is switched off after setup. OnReset then runs each time the
    	// menu controller raises onInitialize.
    	gameObject.SetActive(false);
		UI_PlayMenuController.instance.onInitialize += OnReset;
    }

    void Update()
    {
        
    }
}
