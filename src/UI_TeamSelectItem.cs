/*
 * One side card in the team selection menu. A click is forwarded to the owning UI_menuTeamSelect
 * through OnSelect. SetSelected shows or hides the border and button and sets the card's alpha.
 * When the card is selected, it also records its side on the menu and as the local player's
 * preferred side. Every infoUpdateInterval seconds, Update refills the card's player slots from
 * GameController's player list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_TeamSelectItem : MonoBehaviour, IUI_Selectable
{
    State curState = State.NotStated;

    public float alphaEnabled;
    public float alphaDisabled;
    CanvasGroup canvasGroup;

    public UI_TeamSelectItem itemOpps;

    public GameObject buttonGO;
    public GameObject borderGO;
    public GameObject loadAnimGO;

    public List<UI_TeamSelectPlayerItem> listPlayerItem;
    public float infoUpdateInterval;
    public PlayerSide side;

    public Image img;

    public Color selected;
    public Color unselected;

    public float selectedAlpha;
    public float unselectedAlpha;

    public UI_MenuTeamSelect UI_menuTeamSelect;

    public enum State
    {
        WaitingRespond,
        Selected,
        NotStated,
        Disabled
    }

    void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }
    public void OnSelect()
    {
        UI_menuTeamSelect.OnSelect(this);
    }

    public void SetSelected(bool isSelected)
    {
        AppLogger.Log("set selected ");
        borderGO.SetActive(isSelected);
        // The CanvasGroup is fetched again here in case SetSelected runs before Awake has cached
        // it.
        if (canvasGroup == null)
            canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = isSelected ? alphaEnabled : alphaDisabled;
        AppLogger.Log("set LEctc " + side);
        buttonGO.SetActive(isSelected);

        if (isSelected)
        {
            UI_menuTeamSelect.selectdedSide = side;
            GameController.instance.playerInfoLocal.sidePrefered = side;
        }
    }

    // Use this for initialization
    void Start()
    {
        img.color = unselected;
        GetComponent<UI_Selectable>().AddImplementation(this);
    }

    void UpdatePlayerInfo()
    {
        int count = 0;
        List<PlayerInfo> list = GameController.instance.playerInfo;

        foreach (PlayerInfo pInfo in list)
        {
            // Other players are listed under their current side, but the local player is listed
            // under the side they prefer, so they appear on the card they picked.
            if ((pInfo.side == side && pInfo.playerID != GameController.instance.playerInfoLocal.playerID) ||
                 ( pInfo.playerID == GameController.instance.playerInfoLocal.playerID && pInfo.sidePrefered == side ) )
            {
                // listPlayerItem needs at least as many entries as there are matching players, or
                // this indexing goes out of range.
                listPlayerItem[count].SetPlayer(pInfo);
                count ++;
            }
        }

        // Slots past the last filled one are hidden; for example, two matches with five slots
        // hides slots 2 to 4.
        for (int i = count; i < listPlayerItem.Count; i ++)

            listPlayerItem[i].Hide();
    }


    #region IUI_Selectable Implementation
    public void OnUnselect()
    {

    }
    #endregion

    #region IUI_Implementor implementation
    public void SetSelectable(bool isSelectable)
    {

    }

    public void WaitRespond()
    {

    }    
    #endregion

    float timePlayerUpdateFixed;



    // Update is called once per frame
    void Update()
    {
        // timePlayerUpdateFixed starts at 0, so the first refresh happens once Time.time exceeds
        // infoUpdateInterval.
        if (Time.time - timePlayerUpdateFixed > infoUpdateInterval)
        {
            timePlayerUpdateFixed = Time.time;
            UpdatePlayerInfo();
        }
    }
}
