/*
 * Flashes one of four directional damage images and fades it along lifeCurve. Each side has its
 * own timer, and -1 means idle. Top, Bottom, Left and Rigth set the image alpha to the curve's
 * start value and start that side's timer. Update advances each running timer by the frame time,
 * sets alpha to the curve value at that time, and stops the timer once alpha reaches zero or
 * below. The sides fade independently, and a new hit on a running side restarts its fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DamageIndicator : MonoBehaviour
{
    public Image topDamageTexture;
    public Image leftDamageTexture;
    public Image rightDamageTexture;
    public Image bottomDamageTexture;
    public AnimationCurve lifeCurve;
    /// <summary>
    /// A negative time marks the side as idle; Update skips it.
    /// </summary>
    private float topActiveTime = -1;
    private float bottomActiveTime = -1;
    private float leftActiveTime = -1;
    private float rigthActiveTime = -1;

    public void Start()
    {
        // Every image starts white-tinted and fully transparent.
        topDamageTexture.color = new Color(1, 1, 1, 0);
        leftDamageTexture.color = new Color(1, 1, 1, 0);
        rightDamageTexture.color = new Color(1, 1, 1, 0);
        bottomDamageTexture.color = new Color(1, 1, 1, 0);
    }
    public void Top()
    {
        topDamageTexture.color = new Color(1,1,1,lifeCurve.Evaluate(0));
        // Any value of zero or more marks the side as running; Update adds frame time on top of
        // this start value.
        topActiveTime = 0.001f;
    }
    public void Bottom()
    {
        bottomDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0));
        bottomActiveTime = 0.001f;
    }
    public void Left()
    {
        leftDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0));
        leftActiveTime = 0.001f;
    }
    public void Rigth()
    {
        rightDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0));
        rigthActiveTime = 0.001f;
    }

    void Update()
    {
        if (leftActiveTime >= 0)
        {
            leftActiveTime += Time.deltaTime;
            leftDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(leftActiveTime));
            // The fade ends only once the curve yields zero or less. For a curve running from 1 at
            // time 0 to 0 at time 0.5, this takes about half a second. Setting alpha to exactly 0
            // replaces any negative value the curve returned.
            if(leftDamageTexture.color.a <= 0)
            {
                leftDamageTexture.color = new Color(1, 1, 1, 0);
                leftActiveTime = -1;
            }
        }
        if(rigthActiveTime >= 0)
        {
            rigthActiveTime += Time.deltaTime;
            rightDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(rigthActiveTime));
            if (rightDamageTexture.color.a <= 0)
            {
                rightDamageTexture.color = new Color(1, 1, 1, 0);
                rigthActiveTime = -1;
            }
        }
        if (topActiveTime >= 0)
        {
            topActiveTime += Time.deltaTime;
            topDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(topActiveTime));
            if (topDamageTexture.color.a <= 0)
            {
                topDamageTexture.color = new Color(1, 1, 1, 0);
                topActiveTime = -1;
            }
        }
        if (bottomActiveTime >= 0)
        {
            bottomActiveTime += Time.deltaTime;
            bottomDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(bottomActiveTime));
            if (bottomDamageTexture.color.a <= 0)
            {
                bottomDamageTexture.color = new Color(1, 1, 1, 0);
                bottomActiveTime = -1;
            }
        }
    }
}
