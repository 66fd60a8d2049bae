/*
 * These xUnit tests cover the game's profile features, driving it through the BackendTest and
 * GameTest harnesses. Each test starts or restarts the game, loads a scene, and reads results from
 * the stored session token, the server's stored player JSON, the local save file, PlayerPrefs and
 * dialog text. The sign-in and load tests check registration, token reuse and loaded values. The
 * error and save tests stop or ban the server side, or follow a change from the local file to the
 * server. Prize, update, country, analytics and language tests each check one feature by its
 * visible result.
 */
using System.IO;
using I2.Loc;
using UnityEngine;
using Xunit;

public class SignInTests : BackendTest
{
    [Fact]
    public void FirstStartRegistersAndTheNextStartReusesTheStoredToken()
    {
        StartAndLoad();
        // The token from the first start is kept for comparison after Restart, and the server must
        // already hold a player for it.
        string token = SessionToken.Get();
        Assert.NotNull(server.GetPlayerJson(token));

        Restart();
        StartAndLoad();

        // An unchanged token after the second start shows that the stored token was reused rather
        // than a new one registered.
        Assert.Equal(token, SessionToken.Get());
    }

    [Fact]
    public void ATokenTheBackendDoesNotKnowRegistersAgain()
    {
        // The server holds no player for this preset token, so the test expects the start to
        // register again and store a new token the server knows.
        SessionToken.Set("unknown-token");

        StartAndLoad();

        Assert.NotEqual("unknown-token", SessionToken.Get());
        Assert.NotNull(server.GetPlayerJson(SessionToken.Get()));
    }
}

public class LoadTests : BackendTest
{
    [Fact]
    public void TheProfileAndTheGameConfigsAreLoaded()
    {
        StartAndLoad();

        Assert.Equal(1000, ProfileManager.Instance.PlayerData.Coins);
        Assert.Equal(100, ProfileManager.Instance.PlayerData.ShootingRangeBullets);
        Assert.Equal(500, GameConfigService.Instance.GetIntConfig("COINS_PACK1"));
        Assert.Equal("1.0.0", GameConfigService.Instance.GetStringConfig("APP_VERSION"));
        // GetIntConfig returns the supplied default, 7 here, for a key that is absent from the
        // loaded configs.
        Assert.Equal(7, GameConfigService.Instance.GetIntConfig("NO_SUCH_KEY", 7));
    }
}

public class BackendErrorTests : BackendTest
{
    [Fact]
    public void AStoppedBackendGivesTheRetryDialogWhoseTryAgainSendsAgain()
    {
        // The URL is kept so that a new server can later listen where the game already points,
        // after this one is disposed to make the load fail.
        string url = server.Url;
        server.Dispose();
        Load("Armory");
        // The dialog is polled because the failed request surfaces only after some frames.
        RunUntil(() => Host.Program.Run("show Dialogs").Contains("Try again"));
        Assert.Contains(ScriptLocalization.Obtatix.ServerNotAvailable, Host.Program.Run("show Dialogs"));

        // The server comes back at the old URL before the click, so the retry can succeed, and
        // waiting for PlayerData confirms that it did.
        StartServer(url, null);
        Host.Program.Run("click Try again");

        RunUntil(() => ProfileManager.Instance.PlayerData != null);
    }

    [Fact]
    public void ABannedPlayerGetsTheWarningAndTheLocalSaveIsRemoved()
    {
        StartAndLoad();
        ProfileManager.Instance.AddCoins(5);
        string file = Path.Combine(dataPath, "profile_obtatix.bin");
        // Waiting for the save file puts it on disk before the ban, so its absence after the
        // restart shows the banned start removed it.
        RunUntil(() => File.Exists(file));
        server.SetBanned(SessionToken.Get(), true);

        Restart();
        Load("Armory");

        RunUntil(() => Host.Program.Run("show Dialogs").Contains("Player is banned"));
        Assert.False(File.Exists(file));
        // PlayerData stays null because the banned start loads no profile.
        Assert.Null(ProfileManager.Instance.PlayerData);
    }
}

public class SaveTests : BackendTest
{
    [Fact]
    public void AChangeIsSavedEncryptedAndUploadedAtQuit()
    {
        StartAndLoad();
        ProfileManager.Instance.AddCoins(100);
        string file = Path.Combine(dataPath, "profile_obtatix.bin");
        RunUntil(() => File.Exists(file));
        // The raw file lacks the field name, which the test takes as the save not being stored as
        // plain JSON.
        Assert.DoesNotContain("coins", File.ReadAllText(file));

        // Quitting uploads the pending change and removes the local file, so the server shows 1000
        // + 100 = 1100 coins.
        Host.Program.Quit();

        Assert.False(File.Exists(file));
        Assert.Contains("\"coins\":1100", server.GetPlayerJson(SessionToken.Get()));
    }

    [Fact]
    public void AChangeLeftAtTheLastRunIsSentWithTheNextLoad()
    {
        StartAndLoad();
        // 100 - 40 = 60 bullets, saved only locally before the restart, so the next load must send
        // the leftover file and then delete it.
        ProfileManager.Instance.AddBullets(-40);
        string file = Path.Combine(dataPath, "profile_obtatix.bin");
        RunUntil(() => File.Exists(file));

        Restart();
        StartAndLoad();

        Assert.Equal(60, ProfileManager.Instance.PlayerData.ShootingRangeBullets);
        Assert.False(File.Exists(file));
    }
}

public class PrizeTests : BackendTest
{
    [Fact]
    public void PrizesAreAvailableUntilAllAreShownThenWaitForTheInterval()
    {
        // Clearing the key lets the test begin with no recorded prize time, so prizes are
        // available.
        PlayerPrefs.DeleteKey("LAST_PRIZE_TIME");
        StartAndLoad();
        ProfileManager profile = ProfileManager.Instance;
        Assert.True(profile.IsPrizeAvailable());
        Assert.Equal(5, profile.GetPrizes().Count);

        while (profile.IsPrizeAvailable()) profile.PrizeShown();
        // Once every prize is shown (five here), a prize time is stored, read back with the key
        // given as both arguments.
        Assert.True(SafePlayerPrefs.Get<double>("LAST_PRIZE_TIME", "LAST_PRIZE_TIME") > 0);

        Restart();
        StartAndLoad();
        // The stored time survives the restart and keeps prizes unavailable until the interval
        // passes.
        Assert.False(ProfileManager.Instance.IsPrizeAvailable());
    }
}

public class UpdateCheckTests : BackendTest
{
    private void StartWithVersion(string version)
    {
        string data = Path.Combine(dataPath, "data.json");
        Directory.CreateDirectory(dataPath);
        // The replacement matches the APP_VERSION entry with its exact spacing, so if the data
        // file's formatting changes the version silently stays 1.0.0.
        File.WriteAllText(data, File.ReadAllText(server.DataFile).Replace("\"APP_VERSION\",                \"stringValue\": \"1.0.0\"", "\"APP_VERSION\", \"stringValue\": \"" + version + "\""));
        server.Dispose();
        StartServer("http://127.0.0.1:0", data);
        StartAndLoad();
    }

    [Fact]
    public void ANewerPatchOffersTheUpdateWhoseDownloadOpensTheStore()
    {
        StartWithVersion("1.0.1");
        Assert.Contains(ScriptLocalization.NewVersion.UpdateAvailable, Host.Program.Run("show Dialogs"));

        Host.Program.Run("click " + ScriptLocalization.NewVersion.Download);

        Assert.Contains(log, line => line.StartsWith("Application.OpenURL market://details?id="));
        Assert.DoesNotContain(ScriptLocalization.NewVersion.UpdateAvailable, Host.Program.Run("show Dialogs"));
    }

    [Fact]
    public void ANewerPatchOfTwoDigitsIsStillOnlyOffered()
    {
        // The test expects a two-digit patch to be treated like 1.0.1, as an optional offer and
        // not a requirement.
        StartWithVersion("1.0.10");
        Assert.Contains(ScriptLocalization.NewVersion.UpdateAvailable, Host.Program.Run("show Dialogs"));
    }

    [Fact]
    public void ANewerMinorVersionRequiresTheUpdateAndAsksAgainAfterEachAnswer()
    {
        StartWithVersion("1.1.0");

        // Even after Download is clicked for a minor change, the required dialog shows again and
        // offers no Cancel.
        Host.Program.Run("click " + ScriptLocalization.NewVersion.Download);

        Assert.Contains(ScriptLocalization.NewVersion.UpdateIsRequired, Host.Program.Run("show Dialogs"));
        Assert.DoesNotContain(ScriptLocalization.NewVersion.Cancel, Host.Program.Run("show Dialogs"));
    }
}

public class CountryTests : BackendTest
{
    [Fact]
    public void TheCountryIsAskedOnceAndStoredEncrypted()
    {
        Load("Armory");
        // The country is polled until GetCountryCode(null) yields a value, since the lookup
        // completes only after some frames.
        RunUntil(() => CountryCodeHelper.Instance.GetCountryCode(null) != null);

        Assert.Equal(Backend.BackendServer.LocalCountry(), CountryCodeHelper.Instance.GetCountryCode());
        // The PlayerPrefs value differs from the code, showing it is stored in an encoded form.
        Assert.NotEqual(Backend.BackendServer.LocalCountry(), PlayerPrefs.GetString("CountryCode"));
    }
}

public class AnalyticsTests : BackendTest
{
    [Fact]
    public void ErrorsEventsAndDeviceStatisticsReachAnalytics()
    {
        Load("Armory");
        Assert.Equal(1, PlayerPrefs.GetInt("launchCount"));

        StringWriter console = new StringWriter();
        System.IO.TextWriter stdout = System.Console.Out;
        // Console output is redirected to capture the analytics lines, and the finally block
        // restores stdout even if a step throws.
        System.Console.SetOut(console);
        try {
            Debug.LogError("something broke");
            StatisticsManager.Instance.LogEvent("Social", "Facebook");
            ManagerStatistics.instance.statistics.countShotRight = 3;
            // Broadcasting OnApplicationPause is what writes statistics such as countShotRight
            // into PlayerPrefs.
            EngineLoop.SendToAll("OnApplicationPause", true);
        } finally {
            System.Console.SetOut(stdout);
        }

        Assert.Contains("[GA] exception logString=something broke", console.ToString());
        Assert.Contains("[GA] event Social/Facebook", console.ToString());
        Assert.Equal(3, PlayerPrefs.GetInt("countShotRight"));
    }
}

public class LanguageTests : GameTest
{
    [Fact]
    public void TheLanguageButtonsSwitchTheTermsAndTheLanguageCode()
    {
        Load("Armory");
        // English is set first so the English term is known, and the closing click restores it for
        // later tests.
        Host.Program.Run("click English");
        Assert.Equal("Try again", ScriptLocalization.Dialog.TryAgain);

        Host.Program.Run("click Russian");

        Assert.Equal("ru", LocalizationManager.CurrentLanguageCode);
        Assert.NotEqual("Try again", ScriptLocalization.Dialog.TryAgain);
        Host.Program.Run("click English");
    }
}
