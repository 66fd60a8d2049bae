/*
 * Runs the Google Play game-services paths and the Facebook share against the backend, with
 * UNITY_PLATFORM set to Android in the constructor. CloudToken reads the cloud token through
 * LoadUserId. StartSkippingTheSignIn refuses the first sign-in, dismisses the failure dialog with
 * Continue and waits for the profile, leaving the sign-in button for tests to click. ShareTests
 * checks the album, upload and feed requests by their "[FB]" lines in the log.
 */
using System;
using System.IO;
using I2.Loc;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using Xunit;

public class GameServicesTests : BackendTest
{
    public GameServicesTests()
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
    }

    private static string CloudToken()
    {
        // "unread" remains if the callback has not run by the time this returns, so an unanswered
        // load differs from a null token.
        string token = "unread";
        new GooglePlayGameServices().LoadUserId((ok, t) => token = t);
        return token;
    }

    /// <summary>A start whose sign-in is refused and skipped; the game services then sign in.</summary>
    private void StartSkippingTheSignIn()
    {
        LocalUser.RefuseSignInForTest = true;
        Load("Armory");
        // Waits for the localised connection-failure text, then clicks the button by its localised
        // Continue label.
        RunUntil(() => Host.Program.Run("show Dialogs").Contains(ScriptLocalization.GooglePlay.ConnectionFail));
        Host.Program.Run("click " + ScriptLocalization.Dialog.Continue);
        RunUntil(() => ProfileManager.Instance.PlayerData != null);
        Assert.Contains("signInButton [button]", Host.Program.Run("show LinkAccountToGameServices"));
        // Refusal is switched off only after the skip, so the later sign-in click succeeds.
        LocalUser.RefuseSignInForTest = false;
    }

    [Fact]
    public void AFailedSignInOffersRetryOrSkipAndTheButtonLaterSavesTheTokenToTheCloud()
    {
        StartSkippingTheSignIn();
        Host.Program.Run("click signInButton");

        Assert.True(ProfileManager.Instance.PlayerData.GameServicesConnected);
        Assert.DoesNotContain("signInButton", Host.Program.Run("show LinkAccountToGameServices"));
        Assert.Equal(SessionToken.Get(), CloudToken());
    }

    [Fact]
    public void ATokenInTheCloudReloadsTheGameUnderThatAccount()
    {
        StartSkippingTheSignIn();
        // Another device saved its account's token to the cloud.
        string cloudToken = server.Register();
        // The cloudToken is saved from inside the sign-in callback, as the other device would save
        // it.
        Social.localUser.Authenticate(signedIn => new GooglePlayGameServices().SaveUserId(cloudToken, saved => { }));
        Assert.NotEqual(cloudToken, SessionToken.Get());

        // Cleared so the "Prize loaded" line awaited below can only come from the reload that the
        // click causes.
        log.Clear();

        Host.Program.Run("click signInButton");
        RunUntil(() => log.Exists(line => line.StartsWith("Prize loaded")));

        Assert.Equal(cloudToken, SessionToken.Get());
    }

    [Fact]
    public void TestClearSessionTokenClearsTheLocalAndTheCloudToken()
    {
        StartAndLoad();
        // The start saved the new account's token to the cloud, which links the account.
        Assert.True(ProfileManager.Instance.PlayerData.GameServicesConnected);
        Assert.DoesNotContain("signInButton", Host.Program.Run("show LinkAccountToGameServices"));
        // A token with an equals sign, as base64 padding has, comes back whole.
        new GooglePlayGameServices().SaveUserId("dG9rZW4=", saved => { });
        Assert.Equal("dG9rZW4=", CloudToken());

        Host.Program.Run("call TestClearSessionToken TestClearSessionToken.Test");

        Assert.Null(SessionToken.Get());
        // Null rather than "unread": the load answered, and with no token.
        Assert.Null(CloudToken());
    }

    [Fact]
    public void TheObbCheckFetchesOnlyWhenTheMainExpansionFileIsMissing()
    {
        Load("Armory");
        Assert.Contains(log, line => line.StartsWith("[OBB] FetchOBB"));

        log.Clear();
        Directory.CreateDirectory(GooglePlayDownloader.GetExpansionFilePath());
        // An empty main expansion file in the expected folder is enough for the check after
        // Restart to skip the fetch.
        File.WriteAllText(Path.Combine(GooglePlayDownloader.GetExpansionFilePath(), "main.1.game.obb"), "");
        Restart();
        Load("Armory");
        Assert.DoesNotContain(log, line => line.StartsWith("[OBB] FetchOBB"));
    }
}

public class ShareTests : BackendTest
{
    [Fact]
    public void ShareFindsOrCreatesTheAlbumUploadsTheScreenshotAndPostsToTheFeed()
    {
        StartAndLoad();
        // The share button is expected in the panel after 4.1 s.
        Host.Program.Wait(4.1f);
        Assert.Contains("btnShareFB [button]", Host.Program.Run("show SharePanel"));

        Host.Program.Run("call SharePanel SocialController.OnBtnShareFBClick");
        RunUntil(() => log.Contains("Facebook Screenshot is posted successfully!"));
        // Cleared between the two shares, so the checks below see only the second, which finds the
        // existing album instead of creating one.
        log.Clear();
        Host.Program.Run("call SharePanel SocialController.OnBtnShareFBClick");
        RunUntil(() => log.Contains("Facebook Screenshot is posted successfully!"));

        Assert.Contains(log, line => line == "[FB] GET me/albums");
        Assert.DoesNotContain(log, line => line.StartsWith("[FB] POST me/albums"));
        Assert.Contains(log, line => line.StartsWith("[FB] POST ") && line.Contains("/photos source="));
        Assert.Contains(log, line => line.StartsWith("[FB] POST me/feed message=Look at what I've got! " + SocialController.HASHTAG) && line.Contains("object_attachment="));
        // The VK button must be present exactly when the country code is RU.
        Assert.Equal("RU".Equals(CountryCodeHelper.Instance.GetCountryCode()), Host.Program.Run("show SharePanel").Contains("btnShareVK"));
    }
}
