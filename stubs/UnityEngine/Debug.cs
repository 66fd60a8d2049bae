// Stand-in for UnityEngine.Debug (Unity engine): writes to the console and raises
// Application.logMessageReceived on the main thread, never re-entrantly.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        private static readonly object consoleLock = new object();
        [ThreadStatic] private static bool inHandler;

        public static void Log(object message) { Write(Str(message), "", LogType.Log); }
        /// <summary>
        /// The context object is ignored; in the Unity editor, selecting the message highlights
        /// that object.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(Str(message), "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(Str(message), "", LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// The Draw methods do nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        private static string Str(object message) { return message == null ? "Null" : message.ToString(); }

        private static void Write(string message, string stackTrace, LogType type)
        {
            lock (consoleLock)
            {
                string prefix = type == LogType.Log ? "" : type + ": ";
                Console.Out.WriteLine("[log] " + prefix + message);
                if (type == LogType.Exception && stackTrace.Length > 0) Console.Out.WriteLine(stackTrace);
            }
            if (inHandler || !EngineLoop.IsMainThread) return;
            inHandler = true;
            try { Application.RaiseLog(message, stackTrace, type); }
            finally { inHandler = false; }
        }
    }
}
