/*
 * Pause overlay with options, exit confirmation and team select. Show turns on the camera's Blur,
 * sets isActive and enables the PauseMenu canvas group. A confirmed exit calls the match exit or
 * the shooting-range exit, depending on the game mode, and then hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PauseMenu : MonoBehaviour {

    public UI_OptionsPanel panelOptions;
    public GameObject panelPauseMenu;
    public GameObject panelExitConfirm;
    [HideInInspector]
    public bool isActive;


    public void Show()
    {
        CameraController.instance.GetComponent<Blur>().enabled = true;
        isActive = true;
        UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.PauseMenu);
    }

    /// <summary>
    /// Undoes Show in reverse: blur off, flag cleared, canvas group disabled; the main pause panel
    /// is the one shown when the overlay opens again.
    /// </summary>
    void OnHide()
    {
        CameraController.instance.GetComponent<Blur>().enabled = false;
        isActive = false;
        UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.PauseMenu);
        panelExitConfirm.SetActive(false);
        panelPauseMenu.SetActive(true);
    }  

    #region EVENTS

    public void OnResumeClicked()
    {
        OnHide();
    }
    public void OnOptionsClicked()
    {
        // The pause panel is hidden while options are open; OnHide makes it visible again.
        panelPauseMenu.SetActive(false);
        panelOptions.Show();
    }
    public void OnExitClicked()
    {
        panelPauseMenu.SetActive(false);
        panelExitConfirm.SetActive(true);
    }
    public void OnTeamSelectClicked()
    {
        // OnSelectTeam runs before the overlay closes.
        GameController.instance.OnSelectTeam();
        OnHide();
    }
    public void OnExitConfirm(bool isConfirmed)
    {
        // Panels are reset first, so a cancel returns to the main pause panel.
        panelExitConfirm.SetActive(false);
        panelPauseMenu.SetActive(true);

        if (isConfirmed)
        {
            // A game mode other than these two only closes the overlay.
            if (ApplicationController.Instance.gameMode == ApplicationController.GameMode.RealtimeMatch)
            {
                GameController.instance.OnExit();
            }
            if (ApplicationController.Instance.gameMode == ApplicationController.GameMode.ShootingRange)
            {
                ShootingRangeController.Instance.Exit();
            }
            OnHide();
        }
    }

    #endregion

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
