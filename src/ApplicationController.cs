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

    public string applicationVersion = "1.0.0";
    public bool logEnable = true;
    public GameMode gameMode = GameMode.OnStartMenu;

    /// <summary>
    /// The same version that is sent to the backend.
    /// </summary>
    public static string appVersion
    {
        get { return Instance.applicationVersion; }
    }
}
