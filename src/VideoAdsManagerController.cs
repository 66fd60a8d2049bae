using UnityEngine;

/// <summary>
/// Video ad manager. Show video ads and handle response event
/// </summary>
public class VideoAdsManagerController : Singleton<VideoAdsManagerController>
{
    private const string TAG = "VideoAdsManagerController";
    
    private const float SLEEP_TIME = 1.0f;

    IVideoAdsManager videoAdsManager;

    bool eventPublished = false;
    float checkTime = SLEEP_TIME;

    void Awake()
    {
        videoAdsManager = Singleton<AppoDealVideoAdsManager>.Instance;
    }

    IVideoAdsManager GetManager()
    {
        return videoAdsManager;
    }

    void Update()
    {
        if (videoAdsManager == null) {
            return;
        }
        if (!eventPublished) {
            eventPublished = PublishState();
        }
    }

    private bool PublishState()
    {
        // The countdown uses frame time. For example, at 60 fps about 60 frames pass before the
        // check.
        checkTime -= Time.deltaTime;
        if (checkTime <= 0) {
            checkTime = SLEEP_TIME;
            // Publish and finish
            if (GetManager().IsReady()) {
                EventPublisher.Publish(new NewVideoAdsAvailableEvent());
            } else {
                EventPublisher.Publish(new VideoAdsUnAvailableEvent());
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Show Video ad.
    /// Before, need to check if video ads is ready and handle event NewVideoAdsAvailableEvent
    /// </summary>
    /// <param name="code">Unique global code to detect available Ads and ad place</param>
    /// <param name="callback">Action response call when Ad is finish</param>
    public void ShowVideoAds(string code, System.Action<VideoAdsShowResult> callback)
    {
        // When no ad is ready, the callback still runs, with Failed, so callers always get an
        // answer.
        if (!IsReady()) {
            Log.Error(TAG, "No available Video Ads, please before check IsReady()?");
            callback(VideoAdsShowResult.Failed);
            return;
        }

        GetManager().ShowVideoAds(code, callback);
        // Re-armed so availability is published again after this ad.
        eventPublished = false;
        Singleton<StatisticsManager>.Instance.LogEvent("VideoAds", code);
    }

    /// <summary>
    /// Detect if Video Ad is ready to show.
    /// </summary>
    public bool IsReady()
    {
        return GetManager() != null && GetManager().IsReady();
    }

    public void LogUnavailable(string place)
    {
        Singleton<StatisticsManager>.Instance.LogEvent("NoAvailableVideoAds", place, Singleton<CountryCodeHelper>.Instance.GetCountryCode());
    }
}

public class VideoAdsShownEvent
{
}
