/*
 * Lobby panel that lists players by side while a friends match is waiting to start. At most once
 * per timeUpdateInterval, Update hides every slot and then fills the CT and TR slots in order from
 * GameController's player list. It shows the start button only to the Photon master client, and
 * only when both sides have a player. Show and Hide toggle the FriendsWait canvas group through
 * the play menu, and OnStartClick hides the panel only when StartMatchFriends reports success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_FreindsWaitPanel : MonoBehaviour
{
    public static UI_FreindsWaitPanel instance;

    public List< UI_FriendsWaitItem> listFriendsItemCT;
    public List<UI_FriendsWaitItem> listFriendsItemTR;
    public float timeUpdateInterval;
    float timeFixUpdate;
    CanvasGroup canvasGroup;

    public GameObject buttonStart_GO;

    void Awake()
    {
        instance = this;
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OnStartClick()
    {
        if (GameController.instance.StartMatchFriends())
        {
            Hide();
        }
    }

    void Start()
    {

    }

    public void Show()
    {
        UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.FriendsWait);
    }

    public void Hide()
    {
        UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.FriendsWait);
    }

    void Update()
    {
        // timeFixUpdate starts at 0, so the first refresh happens once Time.time passes the
        // interval. With an interval of 1 and a last refresh at 10.2, the next one comes once
        // Time.time exceeds 11.2.
        if (Time.time - timeFixUpdate > timeUpdateInterval)
        {
            timeFixUpdate = Time.time;

            List<PlayerInfo> list = GameController.instance.playerInfo;

            // The first player's side is logged when there is one.
            AppLogger.Log("GC list " + list.Count + (list.Count > 0 ? " " + list[0].side : ""));

            foreach (UI_FriendsWaitItem a in listFriendsItemCT) { a.Hide(); }
            foreach (UI_FriendsWaitItem a in listFriendsItemTR) { a.Hide(); }


            // The counters index the slot lists, so each side's list needs at least as many items
            // as that side has players.
            int countCT = 0;
            int countTR = 0;
            foreach(PlayerInfo a in list)
            {
                if (a.side == PlayerSide.CT)
                {
                    listFriendsItemCT[countCT].SetPlayerName(a.name);
                    countCT++;
                }

                if(a.side == PlayerSide.TR)
                {
                    listFriendsItemTR[countTR].SetPlayerName(a.name);
                    countTR++;
                }     
            }

            if (PhotonNetwork.isMasterClient && countCT > 0 && countTR > 0)
            {
                // Checking activeSelf first means SetActive is only called when the state actually
                // changes.
                if (buttonStart_GO.activeSelf == false)
                {
                    buttonStart_GO.SetActive(true);
                }
            }
            else
            {
                if (buttonStart_GO.activeSelf == true)
                {
                    buttonStart_GO.SetActive(false);
                }
            }
        }
    }
}
