/*
 * A window-based dialog that shows a title and text and waits for a button. It reports the choice
 * and its tag to the caller's IUI_Dialog, then hides itself. Show hooks the dialog into its
 * buttons on first use, so OnClick calls arrive only after the first Show.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Dialog : UI_Window, IUI_Button
{
    public Text textTitle;
    public Text textText;
    public List<UI_ButtonController> buttons;

    private IUI_Dialog dialogImplementation;
    private bool isInitializzed;
    private int dialogTag = -1;

    public override void Start()
    {
    	base.Start();
    }
    
    /// <summary>
    /// The flag makes this run once per dialog, so later Shows don't add the dialog to each button
    /// again.
    /// </summary>
    private void Initialize()
    {
        isInitializzed = true;
        foreach (var button in buttons)
        {
            button.AddImplementation(this);
        }
    }

    public void OnClick(UI_ButtonController.ButtonType type)
    {
        if (type == UI_ButtonController.ButtonType.OK)
            dialogImplementation.OnSelected(UI_DialogEventtype.OK, dialogTag);
        if (type == UI_ButtonController.ButtonType.cancel)
            dialogImplementation.OnSelected(UI_DialogEventtype.Cancel, dialogTag);
        if (type == UI_ButtonController.ButtonType.control1)
            dialogImplementation.OnSelected(UI_DialogEventtype.Event1, dialogTag);
        if (type == UI_ButtonController.ButtonType.control2)
            dialogImplementation.OnSelected(UI_DialogEventtype.Event2, dialogTag);

        // Any button hides the dialog, including button types with no mapped event, which are not
        // reported.
        Hide();
    }

    public void OnButtonUp(UI_ButtonController.ButtonType type)
    {
        
    }

    public void OnButtonHold(UI_ButtonController.ButtonType type)
    {
        
    }

    public void Show(string title, string text, int dialogTag, IUI_Dialog impl)
    {
        Show();
        if (!isInitializzed)
            Initialize();

        this.dialogTag = dialogTag;
        dialogImplementation = impl;
        textText.text = text;
        textTitle.text = title;
        AppLogger.Log("show dialog    ");
    }

    public override void Update()
    {
        base.Update();
    }
}
