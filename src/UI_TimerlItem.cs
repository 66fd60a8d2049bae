/*
 * A countdown overlay on an item. Running fills the mask from 0 to 1 over the given duration and
 * shows the remaining time as minutes and seconds. When the time is up, it switches to Disabled,
 * which hides the mask, background and timer panel. Enabled shows the mask and background without
 * the timer panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TimerlItem : MonoBehaviour
{
  public Image mask;
  public Image backgroundImg;
  public Color backImgEnabled;
  public Color backImgNormal;

  public GameObject timerPanel;

  public Text textMin;
  public Text textSec;

  public enum State
  {
    Enabled,
    Disabled,
    Running
  }

  public State state;

  // Use this for initialization
  void Start()
  {

  }

  public void SetState(State state)
  {
    // States other than Running ignore the duration, so 0 is passed.
    SetState(state, 0);
  }

  public void SetState(State state, float duration)
  {
    this.state = state;

    if (state == State.Disabled)
    {
      mask.enabled = false;
      backgroundImg.enabled = false;
      timerPanel.SetActive(false);
    }
    else
    {
      mask.enabled = true;
      backgroundImg.enabled = true;
      timerPanel.SetActive(true);
    }

    if(state == State.Running)
    {
      // Duration and start time change only when entering Running.
      this.duration = duration;
      timeStarted = Time.time;
    }

    if(state == State.Enabled)
    {
      timerPanel.SetActive(false);
    }
  }

  private float timeStarted = 0;
  private float duration = 0;

  // Update is called once per frame
  void Update()
  {
    if (state == State.Running)
    {
      if (Time.time - timeStarted > duration)
      {
        SetState(State.Disabled);

        if (GetComponent<StorePanelItem>() != null)
        {
        }
      }

      mask.fillAmount = ((Time.time - timeStarted) / duration);

      // Example: with duration 90 and 30.4 s elapsed, the fill is about 0.338. secondsLeft is
      // (int)59.6 = 59, shown as "0" and "59". With 65 left, the text reads "1" and "05", because
      // seconds below 10 get a leading "0".
      var secondsLeft = (int)(duration - (Time.time - timeStarted));

      textMin.text = string.Empty + (secondsLeft / 60);
      textSec.text = string.Empty + ((secondsLeft % 60) >= 10 ? string.Empty : "0")  +(secondsLeft % 60);
    }
  }
}
