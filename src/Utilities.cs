/*
 * Static helpers used across the game. They clone an object into its source's place in the
 * hierarchy, read the first Google account name on Android, pick a default player name, choose a
 * dictionary key at random by integer weight, and check an RSA signature over purchase JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public static class Utilities
{
    private const string TAG = "Utils";

    public static GameObject Instantiate(GameObject prefab)
    {
        // The clone takes the original's parent and local position, rotation and scale, so it
        // appears as a sibling at the same spot.
        GameObject newGameObject = GameObject.Instantiate(prefab);
        CopyTransform(newGameObject, prefab);
        return newGameObject;
    }

    public static void CopyTransform(GameObject target, GameObject original)
    {
        // The parent is set first so that the local values copied next are relative to the same
        // parent the original has.
        target.transform.SetParent(original.transform.parent);
        target.transform.localPosition = original.transform.localPosition;
        target.transform.localRotation = original.transform.localRotation;
        target.transform.localScale = original.transform.localScale;
    }

    public static string GetAndroidAccountName()
    {
        try {
            using (var amClass = new AndroidJavaClass("android.accounts.AccountManager")) {
                using (var upClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    AndroidJavaObject currentActivity = upClass.GetStatic<AndroidJavaObject>("currentActivity");
                    AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplication");
                    AndroidJavaObject aManager = amClass.CallStatic<AndroidJavaObject>("get", context);
                    AndroidJavaObject accounts = aManager.Call<AndroidJavaObject>("getAccountsByType", "com.google");
                    // Converts the Java array of com.google accounts into wrappers. The loop
                    // returns the first account's name, and having no accounts or hitting any
                    // exception gives null.
                    AndroidJavaObject[] arr = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(accounts.GetRawObject());
                    for (var i = 0; i < (arr.Length); i++) {
                        return arr[i].Get<string>("name");
                    }
                }
            }
        } catch {
        }
        return null;
    }

    public static string GetDefaultUsername()
    {
        var provider = Singleton<GameServicesProvider>.Instance;
        // Falls back to the fixed name when game services are unavailable or the player is not
        // signed in.
        if (provider.IsGameServicesAvailable() && provider.GetGameServices().IsAuthenticated()) {
            return provider.GetGameServices().GetName();
        }
        return "Player Name";
    }

    public static T RandomGet<T>(Dictionary<T, int> data)
    {
        if (data.Count <= 0) {
            return default(T);
        }

        List<KeyValuePair<T, int>> samples = new List<KeyValuePair<T, int>>();
        int totalProbability = 0;
        foreach(KeyValuePair<T, int> pair in data) {
            totalProbability += pair.Value;
            samples.Add(new KeyValuePair<T, int>(pair.Key, pair.Value));
        }
        
        // Entries are sorted by ascending weight, then a random number below the total has each
        // weight subtracted in turn until it goes negative. For {a:1, b:3} the total is 4; a draw
        // of 0 picks a, and 1 to 3 pick b, so a has a one-in-four chance.
        samples.Sort(delegate(KeyValuePair<T, int> firstPair, KeyValuePair<T, int> nextPair) {
            return firstPair.Value.CompareTo(nextPair.Value);
        });

        int random = UnityEngine.Random.Range(0, totalProbability);
        foreach (KeyValuePair<T, int> pair in samples) {
            random -= pair.Value;
            if (random < 0) {
                return pair.Key;
            }
        }

        return default(T);
    }

    public static bool Verify(string purchaseJson, string base64Signature, string xmlPublicKey)
    {
        using (RSACryptoServiceProvider RSAalg = new RSACryptoServiceProvider()) {
            try {
                // The key is read from its XML form and the signature from Base64, and the JSON's
                // UTF-8 bytes are checked with SHA-1. A malformed key or signature throws, gets
                // logged, and gives false.
                RSAalg.FromXmlString(xmlPublicKey);

                var signature = System.Convert.FromBase64String(base64Signature);

                var sha1 = new SHA1Managed();

                var data = Encoding.UTF8.GetBytes(purchaseJson);

                return RSAalg.VerifyData(data, sha1, signature);
            } catch (System.Exception e) {
                Log.Error(TAG, e);
            }
            return false;
        }
    }
}
