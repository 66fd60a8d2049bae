using UnityEngine;

/// <summary>
/// Opens the game's page in the Google Play store, where the player can update it.
/// </summary>
public static class GooglePlayUtil
{
    public static void OpenGooglePlayForUpdate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
