using UnityEngine;

/// <summary>
/// Opens the game's page in the Google Play store, where the player can update it.
/// </summary>
public static class GooglePlayUtil
{
    // The package id of the store links in SocialController.
    private const string PACKAGE_ID = "com.obnenia.standoff";

    public static void OpenGooglePlayForUpdate()
    {
        Application.OpenURL("market://details?id=" + PACKAGE_ID);
    }
}
