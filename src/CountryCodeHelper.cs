/*
 * Caches the player's country code, fetched once from an IP-lookup JSON service. Awake checks for
 * a stored value and, if there is none, starts a request. The reply is parsed into IpInfo, and its
 * country is stored in SafePlayerPrefs. GetCountryCode then reads that value for callers such as
 * the share screen and ad logging. Get and WaitUrl form a generic GET-and-parse helper that calls
 * its callback once per request, with default(T) on failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Beebyte.Obfuscator.SkipAttribute]
[System.Serializable]
public class IpInfo
{
    public string ip;
    public string hostname;
    public string loc;
    public string org;
    public string city;
    public string region;
    public string country;
    public string postal;

    public string City {
        get {
            return city;
        }
        set {
            city = value;
        }
    }

    public string Country {
        get {
            return country;
        }
        set {
            country = value;
        }
    }

    public string Hostname {
        get {
            return hostname;
        }
        set {
            hostname = value;
        }
    }

    public string Ip {
        get {
            return ip;
        }
        set {
            ip = value;
        }
    }

    public string Loc {
        get {
            return loc;
        }
        set {
            loc = value;
        }
    }

    public string Org {
        get {
            return org;
        }
        set {
            org = value;
        }
    }

    public string Postal {
        get {
            return postal;
        }
        set {
            postal = value;
        }
    }

    public string Region {
        get {
            return region;
        }
        set {
            region = value;
        }
    }

}

public class CountryCodeHelper : Singleton<CountryCodeHelper>
{

    public static string TAG = "CountryCodeHelper";

    private static string KEY = "CountryCode";

    private void Awake()
    {
        // Passing null as the default makes null mean nothing is stored yet, so the lookup repeats
        // on each Awake until a country has been saved.
        if (GetCountryCode(null) == null) {
            // The URL comes from the IPINFO_URL environment variable and falls back to a local
            // address.
            CountryCodeHelper.Instance.Get<IpInfo>(System.Environment.GetEnvironmentVariable("IPINFO_URL") ?? "http://127.0.0.1:5080/ipinfo/", onIpInfoLoaded);
        }
    }

    private static System.Action<IpInfo> onIpInfoLoaded = delegate(IpInfo result) {
        try {
            if (result != null) {
                Log.Info(TAG, "Success country code loaded " + result.Country);
                SafePlayerPrefs.Set(KEY, result.Country, KEY);
            } else {
                Log.Error(TAG, "Fail get country code");
            }
            return;
        } catch (System.Exception e) {
            Log.Error(TAG, e);
        }
        return;
    };

    public string GetCountryCode(string defaultValue = "Not found")
    {
        string value = SafePlayerPrefs.Get<string>(KEY, KEY);
        if (value == null) {
            // Before any lookup has stored a value, GetCountryCode() returns "Not found" and
            // GetCountryCode(null) returns null.
            return defaultValue;
        } else {
            return value;
        }
    }

    public void Get<T>(string url, System.Action<T> callback)
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Accept", "application/json");

        var www = new WWW(url, null, headers);
        StartCoroutine(WaitUrl<T>(www, callback));
    }

    private IEnumerator WaitUrl<T>(WWW www, System.Action<T> callback)
    {
        yield return www;

        // Both a network error and a parse failure end in callback(default(T)), which is null for
        // a class such as IpInfo; onIpInfoLoaded logs that case.
        if (www.error == null) {
            try {
                string json = www.text;
                Log.Info(TAG, "Parse " + json);
                T result = (T) JsonUtility.FromJson(json, typeof(T));
                callback(result);
            } catch (System.Exception e) {
                Log.Error(TAG, "Fail parse response " + www.url + " " + e);
                callback(default(T));
            }
        } else {
            Log.Error(TAG, "Fail request " + www.url + ", Error: " + www.error);
            callback(default(T));
        }
        www.Dispose();
    }

}
