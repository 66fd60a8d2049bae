// Stand-in for UnityEngine.Social (Unity engine): a local user of this machine that signs in.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static class Social
    {
        private static LocalUser user = new LocalUser();
        public static ILocalUser localUser { get { return user; } }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        /// <summary>For tests only: the next sign-ins fail.</summary>
        public static bool RefuseSignInForTest;

        public bool authenticated { get; private set; }
        public string userName { get { return Environment.UserName; } }
        public string id { get { return "local-" + Environment.UserName; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !RefuseSignInForTest;
            callback(authenticated);
        }
    }
}
