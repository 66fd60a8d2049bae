/*
 * Forwards Unity log messages of type Assert, Error or Exception to StatisticsManager as non-fatal
 * exceptions, and subscribes only while the component is enabled.
 */
using System;
using UnityEngine;

public class ExceptionTracker : MonoBehaviour
{
    private int maxLogErrors = 10;

    void OnEnable()
    {
        Application.logMessageReceived += this.HandleLog;
    }

    void OnDisable()
    {
        Application.logMessageReceived -= this.HandleLog;
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Reporting is capped at ten messages per component, and the counter is never reset, even
        // across disable and enable.
        if (maxLogErrors > 0) {
            if (type == LogType.Assert || type == LogType.Error || type == LogType.Exception) {
                string logMessage = "logString=" + logString + ";stackTrace=" + stackTrace + ";type=" + type;
                Singleton<StatisticsManager>.Instance.LogException(logMessage, false);
                maxLogErrors --;
            }
        }
    }
}
