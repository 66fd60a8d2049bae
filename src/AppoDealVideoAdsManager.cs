/*
 * Adapts the Appodeal rewarded-video SDK to IVideoAdsManager. Start configures the SDK and
 * initializes it for rewarded video only. IsReady reports whether an ad is loaded, and
 * ShowVideoAds stores a callback and then shows the ad. The SDK calls back into this object, but
 * only the finished event does anything: it reports Success to the stored callback.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AppoDealVideoAdsManager : Singleton<AppoDealVideoAdsManager>, IRewardedVideoAdListener, IVideoAdsManager
{
    System.Action<VideoAdsShowResult> callback;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        Debug.Log("Initializing AppodealVideoAdsManager");
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.disableNetwork("mailru");
        Appodeal.disableNetwork("amazon");
        Appodeal.initialize(appKey, Appodeal.REWARDED_VIDEO);
        Appodeal.setLogging(true);
        Debug.Log("Successfully AppodealAdsManager initialized");
    }

    public void ShowVideoAds(string place, System.Action<VideoAdsShowResult> callback)
    {
        // Only the most recent callback is kept, and place is not used.
        this.callback = callback;
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public bool IsReady()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        callback(VideoAdsShowResult.Success);
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoClosed()
    {
    }
}
