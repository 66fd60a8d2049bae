/*
 * Runs one countdown at a time. SetTimer records the start time and duration, notifies both info
 * panels and resets curVideoShownCount. Update then polls each frame until the elapsed time passes
 * the duration, tells both info panels and both store panels that the time is out, and disarms
 * itself. Calling SetTimer again restarts the countdown from the current time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerManager : Singleton<TimerManager>
{
    float duration;
    float timeFixed;
    public InfoPanel infoPanel1;
    public InfoPanel infoPanel2;
    bool isTimerSet;  
    public StorePanelCartriges storePanel1;
    public StorePanelCartriges storePanel2;

    public int curVideoShownCount;

    public void SetTimer(float time)
    {
        timeFixed = Time.time;
        isTimerSet = true;
        duration = time;
        infoPanel1.OnTimerStarted();
        infoPanel2.OnTimerStarted();
        curVideoShownCount = 0;
    }

    void Start()
    {
    }

    /// call this on store pannel show
    public void OnClickShowStore()
    {
        infoPanel1.labelAdsAvailable.SetActive(false);
        infoPanel2.labelAdsAvailable.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isTimerSet && Time.time - timeFixed > duration)
        {
            infoPanel1.OnTimerTimeOut();
            infoPanel2.OnTimerTimeOut();
            storePanel1.OnTimerTimeOut();
            storePanel2.OnTimerTimeOut();
            isTimerSet = false;
        }
    }
}
