/*
 * A one-time hint that shows while a saved PlayerPrefs counter is zero and sets the counter to one
 * as soon as it shows. On show it looks up its Animator and the play menu, then enables the Hints
 * canvas group. Update runs a timed state machine: two seconds after showing, it starts the
 * animation; once the animator reaches the Ended state, it reveals the skip button two more
 * seconds later. Hiding disables the canvas group and deactivates the object.
 */
using UnityEngine;

public class HintDefault : Hint{
    private enum AnimState
    {
        NotStarted,
        Started,
        Ended
    }

    private UI_PlayMenuController UI_playMenu;

    public GameObject objButton_skip;

    private AnimatorStateInfo animStateInfo;

    private bool isBeenInitialized;


    private Animator animator;
    private float timeStart=0f;
    private float timeEnded = 0f;
    private bool isToStart;

    private AnimState animState=AnimState.NotStarted;
    /// <summary>
    /// The empty override stops the base Awake from running; instead, OnShow calls this class's
    /// OnAwake, and isBeenInitialized keeps that setup to one run.
    /// </summary>
    protected override void Awake()
    {
    }

    private void OnAwake() {

        if (!isBeenInitialized)
        {
            animator = GetComponent<Animator>();
            animStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            
            UI_playMenu=GameObject.FindGameObjectWithTag("PlayMenu").GetComponent<UI_PlayMenuController>();

            isBeenInitialized = true;
        }
    }

    /// <summary>
    /// The hint shows until it has been shown once.
    /// </summary>
    private void Start()
    {
        if (IsToShow()) OnShow(); else gameObject.SetActive(false);
    }

    public override bool IsToShow()
    {
        // GetInt returns 0 for a key that was never saved, so the hint shows on first launch.
        int count = PlayerPrefs.GetInt("hint_control_1_show_count");
        if (count == 0) {
            return true;
        }
        return false;
    }

    protected override void OnShow()
    {
        OnAwake();
        AppLogger.Log("On Show ");
        isToStart = true;
        timeStart = Time.time;

        UI_playMenu.EnableCanvasGroup (CanvasGroupType.Hints);

        gameObject.SetActive(true);

        // Save writes the counter to disk at once, so the hint does not show again even if the app
        // quits straight after.
        PlayerPrefs.SetInt("hint_control_1_show_count", 1);
        PlayerPrefs.Save();
    }

    protected override void OnFinish()
    {
        UI_playMenu.DisableCanvasGroup(CanvasGroupType.Hints);

        gameObject.SetActive(false);

    }
    	
	// Update is called once per frame
	private void Update () {

        animStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // isToStart is cleared here and only set again by OnShow, so one show triggers the
        // animation once. For example, a show at time 10 starts the animation at the first frame
        // after 12.
        if (isToStart && Time.time - timeStart > 2.0f && animState==AnimState.NotStarted)
        {  animState = AnimState.Started;
            animator.SetBool("IsToShow", true);

            isToStart = false;
        }

        if (animState ==AnimState.Started &&  animStateInfo.IsName("Ended"))
        {
            animState=AnimState.Ended;
            AppLogger.Log("ended");
            timeEnded=Time.time;
        }

        if (animState ==AnimState.Ended && Time.time-timeEnded>2.0f ){
            animState= AnimState.NotStarted;
            objButton_skip.SetActive(true);
        }
	}
}
