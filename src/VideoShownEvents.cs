/*
 * Empty event types that VideoAdsManagerController publishes after checking whether a video ad is
 * ready.
 */
using UnityEngine;

public class NewVideoAdsAvailableEvent
{
}

public class VideoAdsUnAvailableEvent
{
}
