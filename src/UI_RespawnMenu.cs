/*
 * Respawn screen driven by a small state machine. Show either offers the respawn button at once
 * (time -1) or starts a countdown. When the countdown ends, it respawns automatically if auto
 * respawn was requested, and otherwise shows the button. Button presses arrive through IUI_Button:
 * control1 opens weapon buy and switches to waiting, and control2 respawns. Respawn flags
 * GameController's respawnInfo, closes weapon buy and the canvas group, and resets the state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RespawnMenu : MonoBehaviour, IUI_Button
{
    public UI_ButtonController buttonRespawn;
    public UI_ButtonController buttonSelectWeapon;
    public Text textRespawn;
    public Text textcountdown;
    float countdown;
    /// <summary>
    /// notStated makes Update do nothing; countdown respawns automatically at zero, and
    /// waitForRespawn shows the button at zero.
    /// </summary>
    State curState;

    float timeFixed; 
    enum State
    {
        notStated,
        countdown,
        waitForRespawn
    }

    [HideInInspector]
    public bool isActive;

    bool isButtonActive;

    public void OnClick(UI_ButtonController.ButtonType type)
    {
        if (type == UI_ButtonController.ButtonType.control1)
        {
            // Choosing a weapon turns an automatic countdown into waiting, so the end of the
            // countdown shows the button instead of respawning.
            curState = State.waitForRespawn;
            ApplicationController.UI_playMenu.UI_weaponBuy.SetActive(true);
        }
        if (type == UI_ButtonController.ButtonType.control2)
        {
            AppLogger.Log("respawn");
            Respawn();
        }
    }

    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {
       
    }
    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {
    }

   
    void Respawn()
    {
        GameController.instance.respawnInfo.isToRespawn = true;
        curState = State.notStated;

        ApplicationController.UI_playMenu.UI_weaponBuy.SetActive(false);
        ApplicationController.UI_playMenu.DisableCanvasGroup(CanvasGroupType.RespawnMenu);
        isActive = false;
    }

    public void Show(int time, bool isAutoRespawn)
    {
        UI_WindwosManager.instance.panelPlayerKilled.Hide();

        // ARM and SniperDuel matches hide the select-weapon button.
        if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
        {
            buttonSelectWeapon.gameObject.SetActive(false);
        }
        else
        {
            buttonSelectWeapon.gameObject.SetActive(true);
        }

        isActive = true;
        // -1 skips the countdown: the button shows at once and the texts are hidden.
        if (time == -1)
        {
            buttonRespawn.gameObject.SetActive(true);
            textRespawn.enabled = false;
            textcountdown.enabled = false;
            curState = State.waitForRespawn;

        }
        else
        {
            timeFixed = Time.time;
            isButtonActive = false;

            countdown = time;

            if (isAutoRespawn)
            {
                curState = State.countdown;
            }
            else
            {
                curState = State.waitForRespawn;
            }

            textRespawn.enabled = true;
            textcountdown.enabled = true;

            buttonRespawn.gameObject.SetActive(false);
        }
        ApplicationController.UI_playMenu.EnableCanvasGroup(CanvasGroupType.RespawnMenu);
    }

    /// <summary>
    /// Only isActive is cleared here; curState keeps its value.
    /// </summary>
    void OnDisable()
    {
        isActive = false;
    }

    public void Hide()
    {
        isActive = false;
        ApplicationController.UI_playMenu.DisableCanvasGroup(CanvasGroupType.RespawnMenu);
        curState = State.notStated;
    }
    
    void Awake()
    {
        buttonRespawn.AddImplementation(this);
        buttonSelectWeapon.AddImplementation(this);
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(curState != State.notStated)
        {
            // Clamping at 0 keeps the value from going negative while the state stays active.
            // After Show(5, true) the display counts down with truncation, so 4.7 shows "4", and
            // Respawn runs once the value is at most 0.01.
            countdown -= Time.deltaTime;
            countdown = Mathf.Max(countdown, 0);

            if (countdown > 0.01f)
            {
                textcountdown.text = "" + (int)countdown;
            }
            else
            {
                textRespawn.enabled = false;
                textcountdown.enabled = false;
                if (curState == State.countdown)
                {
                    Respawn();
                }
                if (curState == State.waitForRespawn && !isButtonActive)
                {
                    buttonRespawn.gameObject.SetActive(true);
                }
            }
        }
	}
}
