/// <summary>
/// Caches the session token in a static field and loads it from SafePlayerPrefs on the first Get;
/// Set writes both. While the cache is null, including after Set(null), every Get reads prefs
/// again.
/// </summary>
public class SessionToken {
    private static string cachedToken;
    public static string Get()
    {
        if(cachedToken == null)
        {
            cachedToken = SafePlayerPrefs.Get<string>("SessionToken", "SessionToken");
        }

        return cachedToken;
    }

    public static void Set(string sessionToken)
    {
        SafePlayerPrefs.Set("SessionToken", sessionToken, "SessionToken");
        cachedToken = sessionToken;
    }
}
