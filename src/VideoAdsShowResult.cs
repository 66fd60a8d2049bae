/// <summary>
/// How a video ad ended.
/// </summary>
public enum VideoAdsShowResult
{
    Success,
    Failed
}
