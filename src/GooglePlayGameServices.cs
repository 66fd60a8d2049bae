/*
 * Implements IGameServices on Google Play Games and keeps the session token in one cloud saved
 * game named by STORE_NAME. The constructor activates the platform with saved games enabled, so it
 * must run before any other call. SaveUserId and LoadUserId both throw unless the user is
 * authenticated. Both open the same saved game with the same conflict rule. The token is written
 * as a key=value string, passed through Encrypt and UTF-8 encoded, and loading reverses those
 * steps in the opposite order.
 */
using System;
using System.Collections;
using System.Text;
using Core;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class GooglePlayGameServices : IGameServices
{
    private const string TAG = "GooglePlayGameServices";
    /// <summary>
    /// This is the hashtable key under which the token is written and read back.
    /// </summary>
    private const String SESSION_TOKEN = "SessionToken";
    /// <summary>
    /// This sentinel is written in place of a null token, and GetSessionToken turns it back into
    /// null.
    /// </summary>
    private const String NULL = "NULL";
    public GooglePlayGameServices()
    {
        var config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();
    }
    /// <summary>
    /// Load and save share this one saved game.
    /// </summary>
    private static string STORE_NAME = "ScoreData";

    /// <summary>
    /// Opens the saved game, reads its bytes, decodes and decrypts them, parses them into a table,
    /// then extracts the token. The callback gets (false, null) if the open or the read fails.
    /// Otherwise it gets true with a token that is null when nothing was saved, the key is absent,
    /// or the sentinel is stored.
    /// </summary>
    public void LoadUserId(Action<bool, String> callback)
    {
        if (!IsAuthenticated())
        {
            Log.Error(TAG, "User not authenticated");
            throw new Exception("User not authenticated");
        }
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(STORE_NAME, DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
        {
            if (status == SavedGameRequestStatus.Success)
            {
                PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, delegate (SavedGameRequestStatus s, byte[] data)
                {
                    Log.Info(TAG, "OnGameService load complete, status " + s);
                    if (s == SavedGameRequestStatus.Success)
                    {
                        Hashtable hashtable = new Hashtable();
                        // An empty save skips decryption and leaves an empty table, so the
                        // callback reports (true, null) instead of failing.
                        if (data.Length > 0)
                        {
                            string str = Encoding.UTF8.GetString(data);
                            str = Decrypt(str);
                            hashtable = StringToHashtable(str);
                        }
                        callback.Invoke(true, GetSessionToken(hashtable));
                    }
                    else
                    {
                        callback.Invoke(false, null);
                    }
                });
            }
            else
            {
                callback.Invoke(false, null);
            }
        });
    }

    public bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }
    public void Authenticate(Action<bool> callback)
    {
        Social.localUser.Authenticate(callback);
    }

    /// <summary>
    /// Writes a table holding only the token, with a null token saved as the sentinel, and reports
    /// whether the commit succeeded.
    /// </summary>
    public void SaveUserId(string sessionToken, Action<bool> callback)
    {
        if (!IsAuthenticated())
        {
            Log.Error(TAG, "User not authenticated");
            throw new Exception("User not authenticated");
        }
        if (sessionToken == null)
        {
            sessionToken = NULL;
        }
        var hashtable = new Hashtable();
        hashtable[SESSION_TOKEN] = sessionToken;
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.OpenWithAutomaticConflictResolution(STORE_NAME, DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseLongestPlaytime, (status, game) =>
                    {
                        if (status == SavedGameRequestStatus.Success)
                        {
                            // Each save adds one minute of played time, so 10 minutes becomes 11.
                            // A copy saved more often therefore carries more playtime, which
                            // UseLongestPlaytime prefers when resolving conflicts.
                            SavedGameMetadataUpdate meta = new SavedGameMetadataUpdate.Builder()
                                .WithUpdatedPlayedTime(TimeSpan.FromMinutes(game.TotalTimePlayed.TotalMinutes + 1))
                                .WithUpdatedDescription("Saved at: " + System.DateTime.Now)
                                .Build();
                            var str = HashtableToString(hashtable);
                            var savedData = Encoding.UTF8.GetBytes(Encrypt(str));

                            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, meta, savedData,
                                delegate (SavedGameRequestStatus s, ISavedGameMetadata metadata)
                                {
                                    Log.Info(TAG, "SavedGameRequestStatus " + s);
                                    if (s == SavedGameRequestStatus.Success)
                                    {
                                        callback.Invoke(true);
                                    }
                                    else
                                    {
                                        Log.Error(TAG, "Can't save data in cloud");
                                        callback.Invoke(false);
                                    }
                                });
                        }
                        else
                        {
                            callback.Invoke(false);
                        }
                    });
    }
    /// <summary>
    /// Returns null both for a missing key and for the sentinel. For example, {SessionToken=NULL}
    /// gives null, while {SessionToken=abc} gives "abc".
    /// </summary>
    public static String GetSessionToken(Hashtable hashtable)
    {
        var token = hashtable[SESSION_TOKEN];
        if (token == null)
        {
            return null;
        }
        String str = token as String;
        if (str.Equals(NULL))
        {
            return null;
        }
        return str;
    }

    /// <summary>
    /// Splits on ';' and then splits each entry at its first '=' only, so a value may contain '='.
    /// For example, "SessionToken=a=b" gives the value "a=b". An entry without '=' throws on the
    /// missing index, and the catch logs it and skips that entry. For a duplicate key, the later
    /// entry wins.
    /// </summary>
    private Hashtable StringToHashtable(String str)
    {
        Log.Info(TAG, "Parsing UserData " + str);
        var hashtable = new Hashtable();
        var entries = str.Split(';');
        foreach (var entry in entries)
        {
            try
            {
                var keyAndValue = entry.Split(new[] { '=' }, 2);
                hashtable[keyAndValue[0]] = keyAndValue[1];
            }
            catch (Exception e)
            {
                Log.Error(TAG, e);
            }
        }
        return hashtable;
    }

    /// <summary>
    /// Keys and values are joined without escaping. A key must hold neither ';' nor '=', and a
    /// value must not hold ';', for StringToHashtable to read them back unchanged.
    /// </summary>
    private String HashtableToString(Hashtable hashtable)
    {
        var result = String.Empty;
        foreach (var key in hashtable.Keys)
        {
            if (result.Length > 0)
            {
                result += ";";
            }
            result += key + "=" + hashtable[key];
        }
        return result;
    }
    private String Encrypt(String data)
    {
        return AES.Encrypt(data, "AES_KEY_PLACEHOLDER");
    }
    private String Decrypt(String data)
    {
        return AES.Decrypt(data, "AES_KEY_PLACEHOLDER");
    }
    public string GetName()
    {
        return Social.localUser.userName;
    }
}
