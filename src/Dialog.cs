using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pooled modal dialog: title, text, a wait spinner, and one button per ButtonType, each a copy
/// of the button template named after its label. Pressing a button hides the dialog and answers
/// with that button's ButtonType.
/// </summary>
public class Dialog : MonoBehaviour
{
    public Text titleText;
    public Text contentText;
    public GameObject waitIndicator;
    public DialogButton buttonTemplate;

    private ButtonType[] buttonTypes = new ButtonType[0];
    private List<DialogButton> buttons = new List<DialogButton>();
    private Action<ButtonType> onResult;

    public string Title
    {
        set { titleText.text = value; }
    }

    public string ContentText
    {
        set { contentText.text = value; }
    }

    public bool Wait
    {
        set { waitIndicator.SetActive(value); }
    }

    public void SetButtonTypes(params ButtonType[] types)
    {
        buttonTypes = types;
    }

    public void Show()
    {
        ShowWithResult(null);
    }

    public void ShowWithResult(Action<ButtonType> onResult)
    {
        this.onResult = onResult;
        foreach (DialogButton button in buttons) {
            Destroy(button.gameObject);
        }
        buttons.Clear();
        buttonTemplate.gameObject.SetActive(false);
        gameObject.SetActive(true);
        foreach (ButtonType type in buttonTypes) {
            DialogButton button = Instantiate(buttonTemplate, buttonTemplate.transform.parent);
            button.name = type.Text;
            button.gameObject.SetActive(true);
            button.ButtonType = type;
            ButtonType pressed = type;
            button.GetComponent<Button>().onClick.AddListener(() => OnButton(pressed));
            buttons.Add(button);
        }
        transform.SetAsLastSibling();
    }

    private void OnButton(ButtonType type)
    {
        Hide();
        if (onResult != null) {
            onResult(type);
        }
    }

    public void Hide()
    {
        ObjectPool.Recycle(this);
    }
}
