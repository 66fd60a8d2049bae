/*
 * Shows the flag status panel only in flag matches and mirrors whether each team's flag is placed.
 * Awake subscribes Initialize to the play menu's onInitialize event, and Initialize enables the
 * panel and its per-frame checks only for MatchType.Flag. Update then reads each team's flag state
 * from ControllerFlag every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_FlagPanel : MonoBehaviour {

    public GameObject flagCT;
    public GameObject flagTR;
    public GameObject flagCT_b;
    public GameObject flagTR_b;

    [HideInInspector]
    public bool isActive;

    public void Initialize()
    {
        if (GameController.instance.matchType == MatchType.Flag)
        {
            isActive = true;
            gameObject.SetActive(true);
        }
        else
        {
            isActive = false;
            gameObject.SetActive(false);
        }
    }

	void Awake () {

        // UI_PlayMenuController.instance must already be set when this Awake runs.
        UI_PlayMenuController.instance.onInitialize += Initialize;
	}
	
	void Update () {
        if (isActive)
        {
            ControllerFlag cFlag = ControllerFlag.instance;

            if (cFlag.flagCT != null)
            {
                if (cFlag.flagCT.GetInfo().state == FlagController.FlagStates.Placed)
                {
                    flagCT.SetActive(true);
                }
                else
                {
                    flagCT.SetActive(false);
                }
            }
            else
            {
                // When a team has no flag controller, its secondary object is hidden instead, and
                // the main icon keeps whatever state it last had.
                flagCT_b.SetActive(false);
            }

            if (cFlag.flagTR != null)
            {
                if (cFlag.flagTR.GetInfo().state == FlagController.FlagStates.Placed)
                {
                    flagTR.SetActive(true);
                }
                else
                {
                    flagTR.SetActive(false);
                }
            }
            else
            {
                flagTR_b.SetActive(false);
            }
        }
	}
}
