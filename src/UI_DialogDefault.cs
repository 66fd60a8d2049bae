/*
 * A dialog shown and hidden by switching the Dialog canvas group of UI_PlayMenuController, not
 * through the window manager. Show hooks it into each button on first use, stores the tag and the
 * IUI_Dialog, and fills the labels. OK and cancel clicks report to that IUI_Dialog with the tag;
 * other button types are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_DialogDefault : MonoBehaviour, IUI_Button
{
    public Text textTitle;
    public Text textText;
    public List<UI_ButtonController> buttons;

    private IUI_Dialog dialogImplementation;
    private bool isInitializzed;
    private int dialogTag = -1;

    private void Initialize()
    {
        isInitializzed = true;
        foreach (var button in buttons)
        {
            button.AddImplementation(this);
        }
    }

    /// <summary>
    /// Unlike UI_Dialog, a click leaves the dialog visible; the receiver has to call Hide.
    /// </summary>
    public void OnClick(UI_ButtonController.ButtonType type)
    {
        if (type == UI_ButtonController.ButtonType.OK)
            dialogImplementation.OnSelected(UI_DialogEventtype.OK, dialogTag);
        if (type == UI_ButtonController.ButtonType.cancel)
            dialogImplementation.OnSelected(UI_DialogEventtype.Cancel, dialogTag);
    }

    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {
        
    }

    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {
        
    }

    public void Show(string title, string text, int dialogTag, IUI_Dialog impl)
    {
        if (!isInitializzed)
            Initialize();
        
        this.dialogTag = dialogTag;
        UI_PlayMenuController.instance.EnableCanvasGroup(CanvasGroupType.Dialog);
        dialogImplementation = impl;
        textText.text = text;
        textTitle.text = title;
    }

    public void Hide()
    {
        UI_PlayMenuController.instance.DisableCanvasGroup(CanvasGroupType.Dialog);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
