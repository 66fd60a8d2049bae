/*
 * print and LogError both forward to Log, which writes to Debug.Log only when
 * ApplicationController.Instance.logEnable is true.
 */
using UnityEngine;

public class AppLogger{
    public static void print (object text){
        Log(text);
    }

    public static void LogError (object text){
        Log(text);
    }

    public static void Log(object text){
        if (ApplicationController.Instance.logEnable)
        {
            Debug.Log(text);
        }
    }
}
