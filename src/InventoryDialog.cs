using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The armory's small dialog: a title, a text, an icon for the kind, and one button that runs the
/// click action. Setting its kind shows it.
/// </summary>
public class InventoryDialog : MonoBehaviour
{
    public enum Type
    {
        ItemSell,
        Info
    }

    public Text textTitle;
    public Text textContent;
    public GameObject iconItemSell;
    public GameObject iconInfo;
    public Button buttonOk;

    private Action onClickAction;

    void Awake()
    {
        buttonOk.onClick.AddListener(OnClick);
    }

    public void SetType(Type type)
    {
        iconItemSell.SetActive(type == Type.ItemSell);
        iconInfo.SetActive(type == Type.Info);
        gameObject.SetActive(true);
    }

    public void SetTitle(string title)
    {
        textTitle.text = title;
    }

    public void SetText(string text)
    {
        textContent.text = text;
    }

    public void SetOnClickAction(Action action)
    {
        onClickAction = action;
    }

    public void OnClick()
    {
        if (onClickAction != null) {
            onClickAction();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
