/*
 * Fades four directional damage overlays (top, bottom, left and right) on and off, with alpha
 * taken from an AnimationCurve. Each side has its own timer, where -1 means idle. Top, Bottom,
 * Left and Rigth show their overlay at the curve's starting alpha and start that side's timer.
 * Update then advances every running timer by the frame time, sets alpha from the curve and stops
 * the side once the curve gives zero or less. Start hides all four overlays, and the sides never
 * affect each other.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageIndicator : MonoBehaviour
{

    public RawImage topDamageTexture;
    public RawImage leftDamageTexture;
    public RawImage rightDamageTexture;
    public RawImage bottomDamageTexture;

    /// <summary>
    /// -1 marks a side as idle; any value of 0 or more counts as running, because Update only tests
    /// for &gt;= 0.
    /// </summary>
    private float topActiveTime = -1.0f;
    private float bottomActiveTime = -1.0f;
    private float leftActiveTime = -1.0f;
    private float rigthActiveTime = -1.0f;


    /// <summary>
    /// Maps seconds since a hit to overlay alpha; it is sampled at 0 when a hit is triggered and at
    /// the running time every frame after.
    /// </summary>
    public AnimationCurve lifeCurve;

    public void Start()
    {
        topDamageTexture.color = new Color(1, 1, 1, 0);
        leftDamageTexture.color = new Color(1, 1, 1, 0);
        rightDamageTexture.color = new Color(1, 1, 1, 0);
        bottomDamageTexture.color = new Color(1, 1, 1, 0);
    }

    public void Top()
    {
        topDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0.0f));
        // A non-negative value makes Update pick this side up next frame; calling again mid-fade
        // restarts the fade from the curve's start.
        topActiveTime = 0.001f;
    }

    public void Bottom()
    {
        bottomDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0.0f));
        bottomActiveTime = 0.001f;
    }

    public void Left()
    {
        leftDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0.0f));
        leftActiveTime = 0.001f;
    }

    public void Rigth()
    {
        rightDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(0.0f));
        rigthActiveTime = 0.001f;
    }

    void Update()
    {
        // Left
        if (leftActiveTime >= 0.0f)
        {
            leftActiveTime += Time.deltaTime;

            leftDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(leftActiveTime));

            // The side only stops once the curve yields alpha <= 0; if the curve's last key stays
            // above zero the overlay never clears and the timer keeps growing. With a curve
            // falling from 1 at 0 s to 0 at 0.5 s, at 60 fps the side stops after about 30 frames.
            if (leftDamageTexture.color.a <= 0.0f)
            {
                // Forces alpha to exactly 0, since the curve may have returned a negative value.
                leftDamageTexture.color = new Color(1, 1, 1, 0);
                leftActiveTime = -1f;
            }

        }

        // Rigth
        if (rigthActiveTime >= 0.0f)
        {
            rigthActiveTime += Time.deltaTime;

            rightDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(rigthActiveTime));

            if (rightDamageTexture.color.a <= 0.0f)
            {
                rightDamageTexture.color = new Color(1, 1, 1, 0);
                rigthActiveTime = -1f;
            }
        }
      
        // Top
        if (topActiveTime >= 0.0f)
        {
            topActiveTime += Time.deltaTime;
            topDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(topActiveTime));

            if (topDamageTexture.color.a <= 0.0f)
            {
                topDamageTexture.color = new Color(1, 1, 1, 0);
                topActiveTime = -1f;
            }
        }
           

        // Bottom
        if (bottomActiveTime >= 0.0f)
        {
            bottomActiveTime += Time.deltaTime;
            bottomDamageTexture.color = new Color(1, 1, 1, lifeCurve.Evaluate(bottomActiveTime));

            if (bottomDamageTexture.color.a <= 0.0f)
            {
                bottomDamageTexture.color = new Color(1, 1, 1, 0);
                bottomActiveTime = -1f;
            }
        }
    }
}
