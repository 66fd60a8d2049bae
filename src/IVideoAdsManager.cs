using System;

/// <summary>
/// A provider of rewarded video ads.
/// </summary>
public interface IVideoAdsManager
{
    void ShowVideoAds(string place, Action<VideoAdsShowResult> callback);
    bool IsReady();
}
