// Stand-in for the Google Play OBB Downloader plugin: the expansion folder is Android/obb under
// Application.persistentDataPath; fetching the expansion file from the store is only logged.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "Android", "obb");
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (!Directory.Exists(expansionFilePath)) return null;
        string[] found = Directory.GetFiles(expansionFilePath, "main.*.obb");
        return found.Length > 0 ? found[0] : null;
    }

    public static void FetchOBB()
    {
        Debug.Log("[OBB] FetchOBB: the expansion file would be downloaded from the store");
    }
}
