/*
 * Stores the local chat history and sends it over a GCChannel. Awake sets the static instance, and
 * Initialize must run before any call that uses the channel. SendMessages lets only the master
 * client replay newer messages to one player and then signal that it is done.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagerChat:MonoBehaviour {
    public static ManagerChat instance;

    private GCChannel channel;

    public List<ChatMessage> listMessages;
	
	public UI_ChatLog chatLogPanel;

	private bool isRetriveFinished;
	
	private double timePaused;
	
	[HideInInspector]
	public string curMessage = string.Empty;

    private void Awake ()
	{
		instance=this;
        listMessages = new List<ChatMessage>();
	}

    public void Initialize ()
	{
		channel = GameController.instance.gChannel;
	}

    public void RetrieveMessages ()
	{
		isRetriveFinished = false;
		channel.RetrieveChatInfo(timePaused);
	}
	
	
    public void OnRetriveFinished ()
	{
		isRetriveFinished = true;
	}
	
    public void SendMessages (PhotonPlayer player, double time ) {
		if (PhotonNetwork.isMasterClient) {
			foreach(ChatMessage chatMessage in listMessages) {
				if (chatMessage.sendTime > time) {
					channel.SendChatMessage(chatMessage, player);
				}
			}
			channel.RetrieveChatInfoFinished (player);
		}
	}

	/// <summary>
	/// Sorts newest first: if a is at 5.0 and b is at 3.0, the method returns -1, so a comes before
	/// b.
	/// </summary>
	public static int CompareTo(ChatMessage a, ChatMessage b) {
		if( a.sendTime < b.sendTime) {
			return 1;
		}
		if (a.sendTime > b.sendTime) { 
			return -1;
		}
		return 0;
	}

    public void RecieveMessage (ChatMessage message)
	{
        // ChatMessage does not override Equals, so Contains compares references, and a separate
        // copy with equal fields is still added.
        if (!listMessages.Contains(message)) {
            listMessages.Add(message);
            listMessages.Sort(CompareTo);
        }
		
		// The panel is refreshed with the full sorted list even when the message was a duplicate.
		chatLogPanel.SetMessage(listMessages);
	}
	
    public void SendMessage(string text)
	{
		AppLogger.Log ("sent caht message");
		ChatMessage msg = new ChatMessage ();
		msg.message = text;
		msg.sendTime = PhotonNetwork.time;
		msg.playerID = GameController.instance.playerInfoLocal.playerID;

		channel.SendChatMessage (msg, null);
	}

	// Use this for initialization
	private void Start () {
	}

	// Update is called once per frame
	private void Update () {
	}
}
