using System;
using UnityEngine;

/// <summary>
/// Statistics Manager used to send statistics data to the analytics tracker.
/// </summary>
public class StatisticsManager : Singleton<StatisticsManager>
{

    private const string TAG = "StatisticsManager";

    // Analytics Libraries
    private GoogleAnalyticsV4 googleAnalytics;

    private void Awake()
    {
        googleAnalytics = FindObjectOfType<GoogleAnalyticsV4>();

        if (googleAnalytics == null && MobileUtils.IsMobile()) {
            Log.Error(TAG, "GoogleAnalyticsV4 not found");
            return;
        }
    }

    void Start()
    {
        if (googleAnalytics != null) {
            // The tracker is given the app version here in Start, after every Awake has run.
            googleAnalytics.bundleVersion = ApplicationController.Instance.applicationVersion;
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel = null)
    {
        if (googleAnalytics != null) {
            EventHitBuilder eventHitBuilder = new EventHitBuilder()
                .SetEventCategory(eventCategory)
                .SetEventAction(eventAction)
                .SetEventLabel(eventLabel);

            googleAnalytics.LogEvent(eventHitBuilder);
        }
    }

    /// <summary>
    /// This overload also attaches a numeric value to the event.
    /// </summary>
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long eventValue)
    {
        if (googleAnalytics != null) {
            EventHitBuilder eventHitBuilder = new EventHitBuilder()
                .SetEventCategory(eventCategory)
                .SetEventAction(eventAction)
                .SetEventLabel(eventLabel)
                .SetEventValue(eventValue);
            
            googleAnalytics.LogEvent(eventHitBuilder);
        }
    }

    /// <summary>
    /// Logs an Exception Event into the Tracker Session
    /// </summary>
    /// <param name="exceptionDescription">Exception Description.</param>
    public void LogException(string exceptionDescription, bool isFatal)
    {
        if (googleAnalytics != null) {
            googleAnalytics.LogException(exceptionDescription, isFatal);
        }
    }

    /// <summary>
    /// Logs a Screen Event into the Tracker Session.
    /// </summary>
    /// <param name="screen">Screen Hit.</param>
    public void LogScreen(string screen)
    {
        if (googleAnalytics != null) {
            googleAnalytics.LogScreen(screen);
        }
    }

    /// <summary>
    /// Logs Timing in the Tracker Session.
    /// </summary>
    /// <param name='timingCategory'>Timing Category.</param>
    /// <param name='timingInterval'>Timing Interval.</param>
    /// <param name='timingName'>Timing Name.</param>
    /// <param name='timingLabel'>Timing Label.</param>
    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        if (googleAnalytics != null) {
            googleAnalytics.LogTiming(timingCategory, timingInterval, timingName, timingLabel);
        }
    }

    /// <summary>
    /// Purchases are logged as events with category "InApp" and the purchase as the action.
    /// </summary>
    public void InApp(string purchase)
    {
        LogEvent("InApp", purchase);
    }
}
