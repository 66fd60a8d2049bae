/*
 * Drives the store, rewarded-video and no-ads features through Host.Program text commands ("show",
 * "call", "click") and checks player data, log lines and the player JSON the server keeps.
 * StartWithConfig rewrites one config entry and restarts the server with it, so a test must call
 * it before StartStore. Dispose resets the purchase answer before the base cleanup, so a paid
 * answer set in one test does not carry into the next.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : BackendTest
{
    /// <summary>
    /// Replaces one config entry in a copy of the server's data file, then restarts the server on
    /// that copy. For key "VIDEO_ADS_WAIT_INTERVAL" with "1" and "false", the entry becomes "key":
    /// "VIDEO_ADS_WAIT_INTERVAL", "stringValue": "", "numberValue": 1, "booleanValue": false
    /// followed by the entry's original closing brace.
    /// </summary>
    private void StartWithConfig(string key, string numberValue, string booleanValue)
    {
        string data = Path.Combine(dataPath, "data.json");
        Directory.CreateDirectory(dataPath);
        string text = File.ReadAllText(server.DataFile);
        // If the key is absent, at is -1, and the IndexOf call on the next line throws instead of
        // writing a file.
        int at = text.IndexOf("\"key\": \"" + key + "\"");
        // This takes the first closing brace after the key, so the entry must hold no nested
        // object before its own end. Substring(end) keeps that brace.
        int end = text.IndexOf('}', at);
        text = text.Substring(0, at) + "\"key\": \"" + key + "\", \"stringValue\": \"\", \"numberValue\": " + numberValue + ", \"booleanValue\": " + booleanValue + " " + text.Substring(end);
        File.WriteAllText(data, text);
        // The old server is disposed before the new one starts on port 0, which lets the OS pick a
        // free port.
        server.Dispose();
        StartServer("http://127.0.0.1:0", data);
    }

    private void StartStore()
    {
        StartAndLoad();
        // Waits until the inventory menu reports content and an InAppManager exists. The short
        // wait afterward lets the store finish setting up before the test clicks.
        RunUntil(() => Host.Program.Run("show InventoryMenu").Length > 0 && UnityEngine.Object.FindObjectOfType<InAppManager>() != null);
        Host.Program.Wait(0.1f);
    }

    public override void Dispose()
    {
        UnityPurchasing.AnswerPaidForTest(false);
        base.Dispose();
    }

    [Fact]
    public void ThePanelsShowThePricesAndThePackSizesOfTheConfig()
    {
        StartStore();

        Host.Program.Run("call storePanelCartriges StorePanelCartriges.Show");

        string shown = Host.Program.Run("show pack1PanelCartrige");
        Assert.Contains("textTitle \"+50\"", shown);
        Assert.Contains("textPrice \"$1.49\"", shown);
        Assert.Contains("textPrice \"$2.49\"", Host.Program.Run("show pack2PanelCartrige"));
    }

    [Fact]
    public void AnUnpaidPurchaseCreditsNothingAndAPaidOneCreditsThePackAndSyncs()
    {
        StartStore();
        Host.Program.Run("call storePanelCoins StorePanelCoins.Show");

        Host.Program.Run("click pack1PanelCoin");
        Host.Program.Wait(0.1f);
        // With the default unpaid answer, the click leaves the starting 1000 coins unchanged.
        // After the paid answer, the same pack adds 500, giving 1500.
        Assert.Equal(1000, ProfileManager.Instance.PlayerData.Coins);

        UnityPurchasing.AnswerPaidForTest(true);
        Host.Program.Run("click pack1PanelCoin");
        Host.Program.Wait(0.1f);
        Assert.Equal(1500, ProfileManager.Instance.PlayerData.Coins);

        // Quitting comes before the server check, because the test expects the 1500 coins to reach
        // the server by then.
        Host.Program.Quit();
        Assert.Contains("\"coins\":1500", server.GetPlayerJson(SessionToken.Get()));
    }

    [Fact]
    public void WatchingVideosCreditsBulletsThenLocksUntilTheCooldownEnds()
    {
        // A one-second cooldown lets the 1.2 s wait below outlast it.
        StartWithConfig("VIDEO_ADS_WAIT_INTERVAL", "1", "false");
        StartStore();
        Host.Program.Run("call storePanelCartriges StorePanelCartriges.Show");

        for (int view = 1; view <= 3; view++) {
            int before = ProfileManager.Instance.PlayerData.ShootingRangeBullets;
            Host.Program.Run("click videoPanelCartrige");
            InventoryDialog dialog = InventoryMenuController.Instance.adsDialog;
            RunUntil(() => dialog.gameObject.activeSelf && dialog.textTitle.text == "Thanks for watching");
            // Assert.InRange is inclusive, so each view must credit between 15 and 24 bullets.
            Assert.InRange(ProfileManager.Instance.PlayerData.ShootingRangeBullets - before, 15, 24);
            Host.Program.Wait(0.2f);
            Host.Program.Run("click buttonOk");
        }

        // After three views, the test expects the timer to be running and the ads-available label
        // to be gone until the cooldown ends.
        UI_TimerlItem timer = Host.Program.Find("storePanelCartriges/videoPanelCartrige").GetComponent<UI_TimerlItem>();
        Assert.Equal(UI_TimerlItem.State.Running, timer.state);
        Assert.DoesNotContain("labelAdsAvailable", Host.Program.Run("show InventoryMenu"));

        Host.Program.Wait(1.2f);
        Assert.Equal(UI_TimerlItem.State.Disabled, timer.state);
        Assert.Contains("labelAdsAvailable", Host.Program.Run("show InventoryMenu"));
    }

    [Fact]
    public void AvailabilityIsPublishedAfterStartAndTheTestScreenShowsAnAd()
    {
        StartStore();
        RunUntil(() => Host.Program.Run("show VideoAdsTestController").Contains("IsReady"));

        Host.Program.Run("call VideoAdsTestController VideoAdsTestController.ShowAppoDeal");
        RunUntil(() => Host.Program.Run("show VideoAdsTestController").Contains("Show appodeal success"));
    }

    [Fact]
    public void TheBetweenMatchPromptShowsTheVideoOrLogsNoOnCancelAndTimeOut()
    {
        // A 0.5 s hide time lets the 0.6 s wait below outlast the prompt, which then logs the "No"
        // event without a click.
        StartWithConfig("MATCH_CONFIG_HIDE_ADS_TIME", "0.5", "false");
        StartStore();
        Host.Program.Run("call videoAdsShowPanel UI_VideoAdsShowPanel.Show");
        Host.Program.Run("call videoAdsShowPanel UI_VideoAdsShowPanel.OnShowClicked");
        RunUntil(() => log.Exists(line => line.StartsWith("[Appodeal] REWARDED_VIDEO finished")));

        Assert.Contains(log, line => line.StartsWith("[GA] event ShowVideoAdsBetwenMatch/Yes"));

        Host.Program.Run("call videoAdsShowPanel UI_VideoAdsShowPanel.Show");
        Host.Program.Wait(0.6f);
        Assert.False(UI_WindwosManager.instance.videoAdsShowPanel.isActive);
        Assert.Contains(log, line => line.StartsWith("[GA] event ShowVideoAdsBetwenMatch/No"));
    }

    [Fact]
    public void TheNoAdsButtonFollowsTheConfig()
    {
        // A numberValue of 0 is the setting under which the no-ads button must not appear.
        StartWithConfig("ENABLE_NO_ADS_INAPP", "0", "false");
        StartStore();

        Assert.DoesNotContain("noAdsButton", Host.Program.Run("show AdsEnableController"));
    }

    [Fact]
    public void AStoreClickPlaysTheClickSound()
    {
        StartStore();
        // Gives the click sound a one-second clip (44100 samples at 44100 Hz), so the source is
        // still playing when the asserts run.
        SoundStore.Instance.onClickSound3.clip = AudioClip.Create("click", 44100, 1, 44100, false);
        Host.Program.Run("call storePanelCartriges StorePanelCartriges.Show");

        Host.Program.Run("click pack1PanelCartrige");

        Assert.True(SoundManager.Instance.currentListenerObj.GetComponent<AudioSource>().isPlaying);

        // A second click while the first still plays takes the other source.
        Host.Program.Run("click pack2PanelCartrige");
        // Both AudioSource components on the listener object must be playing at once.
        Assert.Equal(new[] { true, true }, System.Array.ConvertAll(SoundManager.Instance.currentListenerObj.GetComponents<AudioSource>(), source => source.isPlaying));
    }
}
