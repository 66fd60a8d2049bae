/*
 * Implements IGameServices over Unity's Social API without cloud storage. LoadUserId reports
 * success with the platform user id in place of a stored token, and SaveUserId reports success
 * without saving anything.
 */
using System;
using UnityEngine;
public class UnitySocial : IGameServices
{
    public UnitySocial()
    {
    }

    public string GetName()
    {
        return Social.localUser.userName;
    }

    public void LoadUserId(Action<bool, string> callback)
    {
        callback.Invoke(true, Social.localUser.id);
    }

    public bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }
    public void Authenticate(Action<bool> callback)
    {
        Social.localUser.Authenticate(callback);
    }

    public void SaveUserId(string userId, Action<bool> callback)
    {
        callback.Invoke(true);
    }
}
