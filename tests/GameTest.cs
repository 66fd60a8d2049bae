using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty scene, a fresh data folder and the host's scene builder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Restart();
        Application.logMessageReceived += OnLog;
    }

    private void OnLog(string condition, string stackTrace, LogType type) { log.Add(condition); }

    /// <summary>As a new start of the game: an empty scene, nothing registered, nothing cached.</summary>
    protected void Restart()
    {
        // Replies still on their way belong to the last run; they must not reach the next one.
        RunUntil(() => WWW.InFlight == 0);
        EngineLoop.Reset();
        ((IDictionary)typeof(EventPublisher).GetField("register", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        typeof(SessionToken).GetField("cachedToken", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GameServicesHelper).GetField("sessionToken", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GameServicesHelper).GetField("isSessionTokenAvailable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(Social).GetField("user", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new UnityEngine.SocialPlatforms.Impl.LocalUser());
        PhotonNetwork.Reset();
        Host.SceneBuilder.Install();
    }

    protected static string Run(string command) { return Host.Program.Run(command); }

    /// <summary>Runs frames for that long of game time, at once.</summary>
    protected static void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.Step); i > 0; i--) EngineLoop.Frame();
    }

    protected static bool LayerShown(CanvasGroupType type)
    {
        return UI_PlayMenuController.instance.GetComponent<UI_CanvasGroupController>().listCanvasGroup.Find(l => l.canvasType == type).isActive;
    }

    /// <summary>Runs frames until the condition holds, as the game waits for a server.</summary>
    protected void RunUntil(Func<bool> condition)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(15);
        while (!condition()) {
            if (DateTime.UtcNow > end) throw new TimeoutException("the game didn't get there in time");
            EngineLoop.Frame();
            Thread.Sleep(2);
        }
    }

    /// <summary>Builds a scene as the start does and runs its first frame.</summary>
    protected void Load(string scene)
    {
        EngineLoop.LoadNow(scene);
        EngineLoop.Frame();
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        UnityEngine.SocialPlatforms.Impl.LocalUser.RefuseSignInForTest = false;
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }
}
