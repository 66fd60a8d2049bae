// Stand-in for the Facebook SDK (Facebook.Unity): init and login succeed, and each Graph call is
// answered on the next frame with new ids, over albums kept in memory, and recorded in the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }

    internal class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
    }

    public static class FB
    {
        private static readonly List<Dictionary<string, object>> albums = new List<Dictionary<string, object>>();
        private static long nextId = 1000;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            EngineLoop.Post(() => onInitComplete());
        }

        public static void ActivateApp() { Debug.Log("[FB] ActivateApp"); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Debug.Log("[FB] login " + string.Join(",", permissions));
            // Unlike the real SDK, no login dialog is shown and login always succeeds, with an
            // empty result and no access token.
            IsLoggedIn = true;
            EngineLoop.Post(() => callback(new Result { ResultDictionary = new Dictionary<string, object>() }));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null)
        {
            Debug.Log("[FB] " + method + " " + query + (formData == null ? "" : " " + formData));
            Dictionary<string, object> answer = new Dictionary<string, object>();
            // No Graph request is sent: GET me/albums lists only albums posted here in this run,
            // and any other call gets a new id.
            if (method == HttpMethod.GET && query == "me/albums")
            {
                answer["data"] = albums.ConvertAll(a => (object)new Dictionary<string, object>(a));
            }
            else
            {
                string id = (nextId++).ToString();
                answer["id"] = id;
                if (query == "me/albums") albums.Add(new Dictionary<string, object> { { "id", id }, { "name", formData.Field("name") } });
            }
            EngineLoop.Post(() => callback(new Result { ResultDictionary = answer }));
        }
    }
}
