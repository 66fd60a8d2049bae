using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match's time left and the two teams' scores in their colours.
/// </summary>
public class ScoreTimeIndicator : MonoBehaviour
{
    public Text textTime;
    public Text textCT;
    public Text textT;

    public void Init(Color colorCT, Color colorT)
    {
        textCT.color = colorCT;
        textT.color = colorT;
    }

    public void SetTimeLeft(int seconds)
    {
        textTime.text = (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }

    public void SetCTScore(int score)
    {
        textCT.text = score.ToString();
    }

    public void SetTScore(int score)
    {
        textT.text = score.ToString();
    }
}
