// Stand-in for UnityEngine.Application (Unity engine). Settings: UNITY_PLATFORM (a RuntimePlatform
// name such as Android or IPhonePlayer; desktop by default), PERSISTENT_DATA_PATH (a folder;
// this machine's user data folder by default) and APP_IDENTIFIER (the package id of the project's
// player settings, which aren't here).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress here is 0 until the level loads at the end of the frame, then 1, and
        /// allowSceneActivation is never read; in Unity progress climbs while loading and false
        /// holds activation back.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        public static RuntimePlatform platform
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                RuntimePlatform p;
                if (!string.IsNullOrEmpty(setting) && Enum.TryParse(setting, true, out p)) return p;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }

        public static bool isPlaying { get { return true; } }

        public static string identifier { get { return Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.company.game"; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { EngineLoop.RequestLevel(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.RequestLevel(name, op);
            return op;
        }

        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void Quit() { EngineLoop.QuitRequested = true; }
    }
}
