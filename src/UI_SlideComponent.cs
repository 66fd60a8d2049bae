/*
 * Drives an Animator from a slide coefficient that other code writes into slideCoeff. StartFadeIn
 * and StartFadeOut choose the state and the Animator bools. FinishSliding takes over slideCoeff
 * and moves it to full extent or back to zero at slideSpeedCoeff units per second. Each frame
 * Update feeds the value to the FadeIn or FadeOut float, depending on the state.
 */
using UnityEngine;

public class UI_SlideComponent : MonoBehaviour
{
    Animator animator;
    public int index;

    [HideInInspector]
    public float slideCoeff;

    float targetSlideCoeff;
    bool isToFinish;
    public float slideSpeedCoeff;
    float slideFinishedTime;
    float slideFinishPeriod;
    float fixedSlideCoeff;
    bool isSwitched;

    public Weapon weapon;
    float curSlideCoeff;

    enum SliderState
    {
        FadingIn,
        FadingOut,
        Inactive
    }

    private SliderState curState = SliderState.Inactive;

	// Use this for initialization
	void Awake () {
        animator = GetComponent<Animator>();
	}

    public void Activate()
    {
        gameObject.SetActive(true);
        StartFadeOut();
    }

    public void StartFadeOut()
    {
        curState = SliderState.FadingOut;

        animator.SetBool("IsFadingOut", true);
        animator.SetBool("IsFadingIn", false);
    }

    public void StartFadeIn()
    {
        gameObject.SetActive(true);

        curState = SliderState.FadingIn;

        animator.SetBool("IsFadingOut", false);
        animator.SetBool("IsFadingIn", true);

    }

    public void FinishSliding(bool isSwitched)
    {
        isToFinish = true;
        this.isSwitched = isSwitched;

        // The starting value is kept so Update can interpolate from it while slideCoeff itself is
        // being overwritten.
        fixedSlideCoeff = slideCoeff;

        slideFinishedTime = Time.time;

        if (isSwitched)
        {
            // A switch completes the slide in the direction already moved; for example, slideCoeff
            // -0.4 with slideSpeedCoeff 2 targets -1 and takes |1 - 0.4| / 2 = 0.3 seconds.
            targetSlideCoeff = 1.0f * Mathf.Sign(slideCoeff);
            slideFinishPeriod = Mathf.Abs(1 - Mathf.Abs(slideCoeff)) / slideSpeedCoeff;
        }
        else
        {
            targetSlideCoeff = 0;
            // A cancelled slide returns to zero; the same -0.4 at speed 2 takes 0.4 / 2 = 0.2
            // seconds.
            slideFinishPeriod = Mathf.Abs(slideCoeff) / slideSpeedCoeff;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isToFinish)
        {
            float tFinish = (Time.time - slideFinishedTime) / slideFinishPeriod;
            // Mathf.Lerp clamps t to the range 0 to 1, so slideCoeff lands exactly on the target
            // even when a frame overshoots the period.
            slideCoeff = Mathf.Lerp(fixedSlideCoeff, targetSlideCoeff, tFinish);
            if (tFinish > 1.0f)
            {
                // After a switch only a fading-out slider becomes inactive; after a cancel only
                // one that is not fading out does.
                if (isSwitched)
                {
                    if (curState == SliderState.FadingOut)
                        curState = SliderState.Inactive;
                }
                else
                {
                    if (curState != SliderState.FadingOut)
                        curState = SliderState.Inactive;
                }


                isToFinish = false;
            }
        }

        if (curState == SliderState.FadingIn)
        {
            // FadeIn receives the magnitude of the coefficient, while FadeOut receives the signed
            // value.
            animator.SetFloat("FadeIn", Mathf.Abs(slideCoeff));
        }
        if (curState == SliderState.FadingOut)
        {
            animator.SetFloat("FadeOut", slideCoeff);
        }
    }
}
