/*
 * Single message label with three modes: FRAME hides itself on its second Update, TIME counts its
 * lifetime down by frame time, and STATIC stays until HideMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PlayMessages : MonoBehaviour {

	private MessageType type;
	private float lifeTime;
	private bool showed;

	public Text messageLabel;

	void Start()
	{
		gameObject.SetActive(false);
	}

	public void ShowMessageInFrame(string message)
	{
		type = MessageType.FRAME;
		messageLabel.text = message;
		showed = false;
		gameObject.SetActive(true);
	}

	public void ShowMessage(string message, float lifeTime)
	{
		type = MessageType.TIME;
		messageLabel.text = message;
		this.lifeTime = lifeTime;
		gameObject.SetActive(true);
	}

	public void ShowMessage(string message)
	{
		type = MessageType.STATIC;
		messageLabel.text = message;
		gameObject.SetActive(true);

	}

	public void HideMessage()
	{
		type = MessageType.NONE;
		gameObject.SetActive(false);
	}

	void Update()
	{
		switch (type)
		{
			// FRAME needs two Updates. The first only sets showed, and the second hides the
			// message, so it stays visible for at least one frame.
			case MessageType.FRAME:
				if (showed) {
					// hide message
					HideMessage();
				}
				else {
					showed = true;
				}
				break;
			case MessageType.TIME:
				lifeTime -= Time.deltaTime;
				// Any lifetime of zero or less hides the message on the next Update.
				if (lifeTime <= 0f) {
					// hide message
					HideMessage();
				}
				break;
		}

	}

}
