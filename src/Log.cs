using System;
using UnityEngine;

/// <summary>
/// Tagged logging to the Unity console; callable from any thread, and it never throws.
/// </summary>
public static class Log
{
    public static void Info(string tag, object message)
    {
        try {
            Debug.Log("[" + tag + "] " + message);
        } catch (Exception) {
        }
    }

    public static void Error(string tag, object message)
    {
        try {
            Debug.LogError("[" + tag + "] " + message);
        } catch (Exception) {
        }
    }
}
