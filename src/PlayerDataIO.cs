/*
 * Stores the player's SyncDto as AES-encrypted JSON in one file under the persistent data path.
 * Each write runs on its own new thread, and a running id drops a write that only gets its turn
 * after a newer one was requested. Reads decrypt with the current session token and return null
 * when the file is absent or anything fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Obtatix;
using System.IO;

public class PlayerDataIO : Singleton<PlayerDataIO>
{
    private const string TAG = "PlayerDataIO";

    private string profileFile;
    /// <summary>
    /// Starts at -1 so that the first write gets id 0. WritePlayerData compares against it to find
    /// the newest request.
    /// </summary>
    private long lastUpdateId = -1;

    // Use this for initialization
    void Awake()
    {
        profileFile = Application.persistentDataPath + "/profile_obtatix.bin";
    }

    public void WriteAsync(SyncDto syncDto, string password)
    {
        lastUpdateId++;
        long currentId = lastUpdateId;
        // Serialized here, so the file holds syncDto as it is at this call, whatever changes
        // after it.
        string json = JsonUtility.ToJson(syncDto);
        Thread thread = new Thread(() =>
        {
            Log.Info(TAG, json);
            WritePlayerData(json, currentId, password);
        });
        thread.Start();
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    private void WritePlayerData(string json, long updateId, string password)
    {
        // A write whose id is no longer the newest is skipped. For example, if requests 3 and 4
        // are both issued before request 3's thread runs, it sees lastUpdateId 4 and returns, so
        // only request 4's JSON reaches the file.
        if (updateId != lastUpdateId)
        {
            return;
        }

        try {
            File.WriteAllText(profileFile, AES.Encrypt(json, password));
            Log.Info(TAG, "Player data saved successfully!");
        } catch (Exception e)
        {
            Log.Error(TAG, e);
        }
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public SyncDto ReadPlayerData()
    {
        try
        {
            if(!File.Exists(profileFile))
            {
                return null;
            }
            
            Log.Info(TAG, "Reading file " + profileFile);

            string data = File.ReadAllText(profileFile);

            // The file decrypts only with the token that was the password when it was written. A
            // null token makes GetPassword throw, and this method then returns null.
            string json = AES.Decrypt(data, GetPassword());

            return JsonUtility.FromJson<SyncDto>(json);
        } catch (Exception e)
        {
            Log.Error(TAG, e);
            return null;
        }
    }

    private static string GetPassword()
    {
        if (SessionToken.Get() == null)
        {
            Log.Error(TAG, "User token null");
            throw new Exception("User not found");
        }

        return SessionToken.Get();
    }

    public void RemoveFile()
    {
        try
        {
            if (File.Exists(profileFile))
            {
                File.Delete(profileFile);
            }
        }
        catch (Exception e)
        {
            Log.Error(TAG, e);
        }
    }
}
