using UnityEngine;

/// <summary>
/// Application-wide settings of the running game: version, logging switch and the current mode.
/// </summary>
public class ApplicationController : Singleton<ApplicationController>
{
    public enum GameMode
    {
        OnStartMenu,
        SHR,
        RealtimeMatch,
        ShootingRange = SHR
    }

    public enum RunningPlatform
    {
        Desktop,
        Mobile
    }

    public static UI_PlayMenuController UI_playMenu;
    public static bool isTestMode;

    public string applicationVersion = "1.0.0";
    public bool logEnable = true;
    public GameMode gameMode = GameMode.OnStartMenu;

    void Awake()
    {
        // The options saved last time.
        GameOptions.Initialize();
    }

    /// <summary>
    /// The same version that is sent to the backend.
    /// </summary>
    public static string appVersion
    {
        get { return Instance.applicationVersion; }
    }

    /// <summary>
    /// The match controller of the current match, if any.
    /// </summary>
    public static GameController GC
    {
        get { return GameController.instance; }
    }

    public static PlayerController playerController
    {
        get { return GC == null ? null : GC.pController; }
    }

    public static PrefabContainer prefabContainer
    {
        get { return PrefabContainer.instance; }
    }

    public static RunningPlatform runningPlatform
    {
        get { return MobileUtils.IsMobile() ? RunningPlatform.Mobile : RunningPlatform.Desktop; }
    }
}
