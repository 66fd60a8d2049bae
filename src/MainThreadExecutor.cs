/*
 * Queues actions from any thread and runs each one once on Unity's main thread in Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainThreadExecutor : Singleton<MainThreadExecutor>
{
    private const string TAG = "MainThreadExecutor";

    private const string LOCK = "";

    private static List<Action> actions = new List<Action>();

    public static void DispatchToMainThread(Action action)
    {
        lock (LOCK) {
            actions.Add(action);
        }
    }

    void Update()
    {
        List<Action> actionsCopy;
        lock (LOCK) {
            // The list is swapped under the lock and run outside it, so actions that queue more
            // actions get those run next frame, and a throwing action is logged while the rest
            // still run.
            actionsCopy = actions;
            actions = new List<Action>();
        }
        foreach (Action action in actionsCopy) {
            try {
                action.Invoke();
            } catch (Exception e) {
                Log.Error(TAG, e);
            }
        }
    }

}
