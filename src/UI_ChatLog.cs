/*
 * Shows recent chat lines and an input panel for sending new ones. SetMessage fills the message
 * slots and enables the chat canvas group. While isTemp is set, Update keeps the log up for
 * timeActivePeriod seconds after the last received message, fades it during the final timeFadeOut
 * seconds, then disables it. Opening the input panel clears isTemp, so the log stays up until
 * SendMessage or SetActive(false) sets it again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UI_ChatLog : MonoBehaviour, IUI_Button
{
    public List<UI_ChatMessageItem> listMessageItems_UI;
    private List<ChatMessage> listMessages;

    private bool isTemp = true;
    private CanvasGroup canvasGroup;
    private float timeLastMessageRecived;
    public float timeFadeOut;
    public float timeActivePeriod;
    private bool isActive;

    public GameObject textInputPanel;
    public InputField inputField;

    public UI_ButtonController buttonShow;
    void Awake()
    {
        // A CanvasGroup is expected on this same object, because Update writes its alpha.
        canvasGroup = GetComponent<CanvasGroup>();
        if (listMessages == null)
        {
            listMessages = new List<ChatMessage>();
        }
        // Registering with buttonShow routes its clicks to OnClick, where control1 opens the input
        // panel.
        buttonShow.AddImplementation(this);
    }

    public void SetActive(bool isEnabled)
    {
        isActive = isEnabled;
        if (isEnabled)
        {
            UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.ChatLog);
        }
        else
        {
            
            // Turning the log off restores timed mode, so the next message fades out again.
            isTemp = true;
            UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.ChatLog);
        }

    }
    public void ActivateInputPanel()
    {
        isTemp = false;
        SetActive(true);
        textInputPanel.SetActive(true);
    }
    public void OnClick(UI_ButtonController.ButtonType type)
    {
        if(type == UI_ButtonController.ButtonType.control1)
        {
            ActivateInputPanel();
        }
    }
    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {
      
    }
    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {
        
    }
    public void SendMessage()
    {
        // Back in timed mode the delay still counts from the last received message, so if that was
        // long ago the log hides on the next Update.
        isTemp = true;
        string message = inputField.text;
        // An empty message is not sent, but the field is still cleared and the panel still closed.
        if (message != "")
        {
            ManagerChat.instance.SendMessage(message);
        }
        
        inputField.text = "";
        textInputPanel.SetActive(false);
    }
    public void SetMessage(List<ChatMessage> listM)
    {
        AppLogger.Log("messae set");
        SetActive(true);
        timeLastMessageRecived = Time.time;
        if (listMessages == null)
        {
            listMessages = new List<ChatMessage>();
        }
        // The given list replaces the stored reference. Only the first min(list count, slot count)
        // slots are filled: 8 messages and 5 slots fill slots 0 to 4 from the list's first
        // entries. Slots past that keep their earlier content.
        listMessages = listM;
        for (int i =0; i < Mathf.Min(listMessages.Count, listMessageItems_UI.Count); i++)
        {
            listMessageItems_UI[i].SetMessage(listMessages[i]);
        }
    }
    void Start()
    {
        
    }
    void Update()
    {
        // With the input panel open isTemp is false, so the log neither fades nor hides.
        if (isTemp)
        {
            float delay = Time.time - timeLastMessageRecived;
            if (delay < timeActivePeriod)
            {
                // timeInFade is how far into the fade window we are: with timeActivePeriod 5 and
                // timeFadeOut 2, delay 4 gives timeInFade 1 and alpha 0.5.
                float timeInFade = (timeFadeOut - (timeActivePeriod - delay));
                if (timeInFade > 0)
                {
                    // A timeFadeOut of zero never enters this branch, since timeInFade cannot be
                    // positive.
                    canvasGroup.alpha = Mathf.Max(0, (timeFadeOut - timeInFade) / timeFadeOut);
                }
                return;
            }
            else
            {
                // The isActive check makes SetActive(false) run once, not on every frame.
                if (isActive)
                {
                    SetActive(false);
                }
            }
        }
    }
}
