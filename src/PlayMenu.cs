/*
 * Passes in-game HUD updates on to the child indicators. Start gives the score display the two
 * team colours and sets PlayMenuSettings.currentColor. The score, time and message methods hand
 * their values straight through. Damage turns a hit direction into one of four on-screen sides.
 */
using UnityEngine;
public class PlayMenu : MonoBehaviour 
{
    public DamageIndicator damageIndicator;
    public ScoreTimeIndicator scoreTimeIndicator;
    public UI_PlayMessages playeMessages;

    public Color counterTerroristColor;
    public Color terroristColor;

    void Start()
    {
        scoreTimeIndicator.Init(counterTerroristColor, terroristColor);
        PlayMenuSettings.currentColor = counterTerroristColor;
    }
    public void Damage(Vector3 damageDirection, Vector3 playerDirection)
    {
       
        // Both vectors are flattened onto the horizontal plane, so differences in height do not
        // change the angle.
        Vector3 damageDirection2D = new Vector3(damageDirection.x, 0, damageDirection.z);
        Vector3 playerDirection2D = new Vector3(playerDirection.x, 0, playerDirection.z);

        // Example: playerDirection (0,0,1) and damageDirection (-1,0,0); after reversal the angle
        // is 90, the cross product's y is +1, so the signed angle is 90 and Rigth is chosen. A
        // damageDirection opposite to playerDirection gives 0 and picks Top.
        damageDirection2D *= -1;
        float angle = Vector3.Angle(playerDirection2D, damageDirection2D);
        float sign = Mathf.Sign(Vector3.Cross(playerDirection2D, damageDirection2D).y);

        float signed_angle = angle * sign;
        AppLogger.Log("Damage " + signed_angle);
        
        // Neighbouring ranges share their bounds and the first match wins, so exactly 45 and -45
        // go to Top and exactly 135 goes to Rigth.
        if (signed_angle >= -45 && signed_angle <= 45)
        {
            damageIndicator.Top();
            return;
        }
        if (signed_angle >= 45 && signed_angle <= 135)
        {
            damageIndicator.Rigth();
            return;
        }
        if (signed_angle >= -135 && signed_angle <= -45)
        {
            damageIndicator.Left();
            return;
        }
        if (signed_angle >= 135 || signed_angle <= -135)
        {
            damageIndicator.Bottom();
            return;
        }

    }
    public void SetTimeLeft(float timeLeft)
    {
        // The cast truncates toward zero, so 9.7 seconds shows as 9.
        scoreTimeIndicator.SetTimeLeft((int)timeLeft);
    }
    public void SetCTScore(int score)
    {
        scoreTimeIndicator.SetCTScore(score);
    }
    public void SetTScore(int score)
    {
        scoreTimeIndicator.SetTScore(score);
    }
    public void ShowMessageInFrame(string message)
    {
        playeMessages.ShowMessageInFrame(message);
    }
    public void ShowMessage(string message, float lifeTime)
    {
        playeMessages.ShowMessage(message, lifeTime);
    }
    public void ShowMessage(string message)
    {
        playeMessages.ShowMessage(message);
    }
    public void HideMessage()
    {
        playeMessages.HideMessage();
    }

}
