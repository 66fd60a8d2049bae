/*
 * One clickable store entry. SetState switches between loading, enabled and disabled visuals.
 * OnClick always plays a click sound but runs the stored action only in Enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StorePanelItem : MonoBehaviour {

    public Image imgIcon;
    public Image imgLabel;

    public GameObject loadAnimItem;
    public GameObject pricePanelGO;

    public Text textTitle;
    public Text textPrice;
    public Text textDescription;

    public Color colorEnabled;
    public Color colorDisabled;

    public delegate void OnClickAction();

    public enum States
    {
        Enabled,
        Disabled,
        Waiting
    }

    /// <summary>
    /// Starts Disabled, so clicks do nothing until a state is set.
    /// </summary>
    private States state = States.Disabled;

    /// <summary>
    /// An empty action means OnClick has something to call before SetAction is used.
    /// </summary>
    private OnClickAction onClickAction = () => { };

    // Use this for initialization
    void Start () {
		
	}

    public void SetTitle(string title)
    {
      textTitle.text = title;
    }

    public void SetPrice(string price)
    {
      textPrice.text = price;
    }


    public void SetState(States state)
    {
        this.state = state;

        // Waiting hides the price panel, clears the price and sets the title to "Loading". The
        // other states show the price panel again but do not restore those texts, so callers must
        // set the price and title afterwards.
        if (state == States.Waiting)
        {
            loadAnimItem.SetActive(true);
            imgIcon.color = colorDisabled;
            pricePanelGO.SetActive(false);

            textPrice.text = String.Empty;
            textTitle.text = "Loading";
        }
        else
        {
            pricePanelGO.SetActive(true);
            loadAnimItem.SetActive(false);
        }

        if(state == States.Disabled)
        {
            imgIcon.color = colorDisabled;
        }

        if(state == States.Enabled)
        {
            imgIcon.color = colorEnabled;
        }
    }

    public void SetAction(OnClickAction action)
    {
        onClickAction = action;
    }

    public void OnClick()
    {
        Singleton<SoundManager>.Instance.PlaySound(Singleton<SoundStore>.Instance.onClickSound3);

        // A click in Waiting or Disabled only plays the sound.
        if (state == States.Enabled)
        {
            onClickAction();
        }
    }

    public void OnTimerTimeOut()
    {
    }

    // Update is called once per frame
    void Update () {
		
	}
}
