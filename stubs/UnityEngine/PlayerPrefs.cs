// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int, float and string values kept in the
// file PlayerPrefs.json under Application.persistentDataPath; Save writes the file.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static readonly object sync = new object();
        private static Store store;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        /// <summary>The store of the current data folder, read from its file the first time.</summary>
        private static Store Data
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        public static bool HasKey(string key)
        {
            lock (sync) return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (sync) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); }
        }

        public static void DeleteAll()
        {
            lock (sync) { Data.ints.Clear(); Data.floats.Clear(); Data.strings.Clear(); }
        }

        public static void SetInt(string key, int value) { lock (sync) { DeleteKey(key); Data.ints[key] = value; } }
        public static void SetFloat(string key, float value) { lock (sync) { DeleteKey(key); Data.floats[key] = value; } }
        public static void SetString(string key, string value) { lock (sync) { DeleteKey(key); Data.strings[key] = value; } }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; lock (sync) return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; lock (sync) return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; lock (sync) return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static void Save()
        {
            lock (sync) File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }
}
