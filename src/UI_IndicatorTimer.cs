/*
 * Shows minutes and seconds in one of two modes. In countdown mode it shows the time left in the
 * round's player-lock period, measured with Photon network time from the round start, and hides
 * the panel at any other time. Otherwise it shows the match's leftTime. mInfo keeps the last
 * non-null match info.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorTimer : MonoBehaviour
{
    public UI_IndicatorsController UI_indicators;
    public Text timerMin;
    public Text timerSec;
    MatchInfo mInfo;
    public bool isCountdown;
    public GameObject timerPanel;

    void Start() {
    }

    void Update()
    {
        if (UI_indicators.GC != null && UI_indicators.GC.matchInfo != null)
        {
            mInfo = UI_indicators.GC.matchInfo;
        }

        if (isCountdown)
        {
            if (mInfo != null && mInfo.roundState == GameController.RoundState.Running)
            {
                GameController.MatchParameters param = GameController.instance.curMatchParam;

                // Elapsed time since the round started. With timeLockPlayer 15 and 3.4 s elapsed,
                // 11.6 s remain, shown as 0 and "11"; a value of 8 seconds is shown as "08".
                float leftTime = (float)(PhotonNetwork.time - mInfo.timeRoundStarted);

                if (leftTime < param.timeLockPlayer)
                {
                    leftTime = param.timeLockPlayer - leftTime;

                    // The int cast truncates, so 59.9 s shows as 0 minutes and 59 seconds.
                    int min = ((int)leftTime / 60);
                    int sec = ((int)leftTime % 60);

                    timerMin.text = "" + min;
                    timerSec.text = "" + (sec <= 9 ? "0" : "") + "" + sec + "";
                    timerPanel.SetActive(true);
                }
                else
                {
                    timerPanel.SetActive(false);
                }
            }
            else
            {
                timerPanel.SetActive(false);
            }
        }
        else
        {
            if (mInfo != null)
            {
                int min = ((int)mInfo.leftTime / 60);
                int sec = ((int)mInfo.leftTime % 60);

                timerMin.text = "" + min;
                timerSec.text = "" + (sec <= 9 ? "0" : "") + "" + sec + "";
            }
        }

    }
}
