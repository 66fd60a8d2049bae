using System;
using Backend;

/// <summary>
/// A test with the backend stand-in running in-process on a free port, the game pointed at it.
/// </summary>
public abstract class BackendTest : GameTest
{
    protected BackendServer server;

    protected BackendTest()
    {
        StartServer("http://127.0.0.1:0", null);
        // The prize of the day is given already, so a test starts with the backend's new profile.
        SafePlayerPrefs.Set("LAST_PRIZE_TIME", (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds, "LAST_PRIZE_TIME");
    }

    protected void StartServer(string url, string dataFile)
    {
        server = BackendServer.Start(url, dataFile);
        Environment.SetEnvironmentVariable("OBTATIX_URL", server.Url);
        Environment.SetEnvironmentVariable("IPINFO_URL", server.Url + "ipinfo/");
    }

    /// <summary>Starts the menu and waits until the profile is loaded.</summary>
    protected void StartAndLoad()
    {
        Load("Armory");
        RunUntil(() => ProfileManager.Instance.PlayerData != null);
    }

    public override void Dispose()
    {
        base.Dispose();
        server.Dispose();
        Environment.SetEnvironmentVariable("OBTATIX_URL", null);
        Environment.SetEnvironmentVariable("IPINFO_URL", null);
    }
}
