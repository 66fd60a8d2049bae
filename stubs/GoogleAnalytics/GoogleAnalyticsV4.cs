// Stand-in for the Google Analytics plugin (GoogleAnalyticsV4): each hit is written to the log.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string bundleVersion;

    /// <summary>
    /// Nothing goes over the network in this stub, whereas the real plugin sends the hit to Google
    /// Analytics.
    /// </summary>
    public void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("[GA] event " + builder.category + "/" + builder.action + "/" + builder.label + "/" + builder.value + " (" + bundleVersion + ")");
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Debug.Log("[GA] exception " + exceptionDescription + " fatal=" + isFatal);
    }

    public void LogScreen(string title)
    {
        Debug.Log("[GA] screen " + title);
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        Debug.Log("[GA] timing " + timingCategory + "/" + timingName + "/" + timingLabel + " " + timingInterval);
    }
}

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}
