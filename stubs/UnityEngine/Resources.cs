// Stand-in for UnityEngine.Resources (Unity engine): the project's assets aren't here, so Load finds
// the prefabs and assets that the host registered by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        /// <summary>Host: makes an asset loadable under a path.</summary>
        public static void Register(string path, Object asset) { registry[path] = asset; }

        public static Object Load(string path)
        {
            Object asset;
            return registry.TryGetValue(path, out asset) && asset != null ? asset : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
