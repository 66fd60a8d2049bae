/*
 * Shows one chat line. SetMessage shows the item, looks up the sender by playerID through
 * GameController, writes the name and text into the three Text fields, and colours the name with
 * colorCT for CT players and colorTR for every other side.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ChatMessageItem : MonoBehaviour
{
    public Color colorCT;
    public Color colorTR;
    public Color colorText;

    public Text textBackground;
    public Text textNamePlayer;
    public Text textMessage;
    void Awake()
    {
    }
    public void SetMessage(ChatMessage message)
    {
        gameObject.SetActive(true);
        PlayerInfo info = GameController.instance.GetPlayerInfo(message.playerID);
        textBackground.text = info.name + "  " + message.message;
        textNamePlayer.text = info.name + " : ";
        textMessage.text = message.message;

        if (info.side == PlayerSide.CT)
        {
            textNamePlayer.color = colorCT;
        }
        else
        {
            textNamePlayer.color = colorTR;
        }

    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
