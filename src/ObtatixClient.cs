/*
 * Builds the HTTP requests to the Obtatix backend as UniRx observables that callers subscribe to,
 * usually through ObtatixClientUtils. Every request carries the same headers. The parameterless
 * SyncNGet, Sync and IsNeedSync read pending progress from PlayerDataIO and the token from
 * SessionToken.
 */
using Obtatix;
using I2.Loc;
using System;
using System.Collections.Generic;
using System.Text;
using UniRx;
using UnityEngine;

public class ObtatixClient
{
    // The setting OBTATIX_URL points the client at the backend; by default the one on this machine.
    private static string Url
    {
        get { return Environment.GetEnvironmentVariable("OBTATIX_URL") ?? "http://127.0.0.1:5080/"; }
    }

    public static IObservable<string> Registration()
    {
        string androidAccountName = Utilities.GetAndroidAccountName();
        // A missing account name leaves the path as registration/ with nothing after it.
        if (androidAccountName == null) androidAccountName = String.Empty;

        // The body is a single zero byte; the account name travels in the path.
        return ObservableWWW.Post(Url + "registration/" + androidAccountName, new byte[1], GetHeaders());
    }

    public static IObservable<string> Get(string token)
    {
        return ObservableWWW.Get(Url + "get/" + token, headers: GetHeaders());
    }

    public static IObservable<string> SyncNGet(string token, SyncDto syncDto)
    {
        string jsonText = JsonUtility.ToJson(syncDto);
        // The JSON bytes are built before the observable is returned, so resubscribing to it sends
        // the same snapshot.
        return ObservableWWW.Post(Url + "syncnget/" + token, Encoding.UTF8.GetBytes(jsonText), GetHeaders());
    }

    public static IObservable<string> SyncNGet()
    {
        SyncDto syncDto = Singleton<PlayerDataIO>.Instance.ReadPlayerData();
        var token = SessionToken.Get();
        if (syncDto == null) {
            // Without saved progress there is nothing to upload, so a plain get is used.
            return Get(token);
        }
        return SyncNGet(token, syncDto);
    }

    public static IObservable<string> Sync(string token, SyncDto syncDto)
    {
        string jsonText = JsonUtility.ToJson(syncDto);
        return ObservableWWW.Post(Url + "sync/" + token, Encoding.UTF8.GetBytes(jsonText), GetHeaders());
    }


    public static IObservable<string> Sync()
    {
        SyncDto syncDto = Singleton<PlayerDataIO>.Instance.ReadPlayerData();
        return Sync(syncDto);
    }

    public static IObservable<string> Sync(SyncDto syncDto)
    {
        return Sync(SessionToken.Get(), syncDto);
    }

    public static bool IsNeedSync()
    {
        SyncDto syncDto = Singleton<PlayerDataIO>.Instance.ReadPlayerData();
        // True only when both a session token and saved progress exist.
        return SessionToken.Get() != null && syncDto != null;
    }

    public static IObservable<string> GetTokenByEmail(string email)
    {
        return ObservableWWW.Get(Url + "token/" + email, headers: GetHeaders());
    }

    private static Dictionary<string, string> GetHeaders()
    {
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");
        headers.Add("Accept-Language", LocalizationManager.CurrentLanguageCode);
        // Reports the app version on every request.
        headers.Add("Standoff-Version", ApplicationController.Instance.applicationVersion);
        return headers;
    }
}
