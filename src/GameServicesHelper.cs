/*
 * Connects to the platform game services and loads or saves the player's session token, keeping
 * the last one in static state. ConnectAndLoad shows a wait dialog, authenticates, then loads the
 * user id; on any failure ShowLoadError offers a retry that re-enters ConnectAndLoad with the same
 * callback. TrySaveSessionToken needs an authenticated connection and likewise retries through an
 * error dialog. Callers learn the outcome only through their callbacks.
 */
using System;
using I2.Loc;
using UnityEngine;

public class GameServicesHelper
{
    const string TAG = "GameServicesHelper";
    /// <summary>
    /// Last token loaded or saved successfully; shared by both flows.
    /// </summary>
    static string sessionToken;
    static bool isSessionTokenAvailable = false;

    public static void ConnectAndLoad(Action<bool, string> callback)
    {
        var gsp = Singleton<GameServicesProvider>.Instance;

        if (gsp.IsGameServicesAvailable())
        {
            var gameServices = gsp.GetGameServices();

            string connectingText = ScriptLocalization.GooglePlay.Connecting;
            // On other platforms the text gets no service name.
            if (Application.platform == RuntimePlatform.Android)
            {
                connectingText += " Google Play";
            }
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                connectingText += " Game Center";
            }
            var waitDialog = Dialogs.Wait(connectingText, ScriptLocalization.Dialog.PleaseWait);

            gameServices.Authenticate(success => {
                if (success)
                {
                    gameServices.LoadUserId((loaded, data) =>
                    {
                        // The wait dialog is hidden on both outcomes before the callback or error
                        // dialog.
                        waitDialog.Hide();
                        if (loaded)
                        {
                            sessionToken = data;
                            UpdateSessionTokenAvailable();
                            // success is always true on this path.
                            callback(success, data);
                        }
                        else
                        {
                            ShowLoadError(callback);
                        }
                    });
                }
                else
                {
                    waitDialog.Hide();
                    ShowLoadError(callback);
                }
            });
        }
        else
        {
            // Without game services the callback fires at once with no dialog.
            callback(false, null);
        }
    }

    private static void ShowLoadError(Action<bool, string> callback)
    {
        var gameServices = Singleton<GameServicesProvider>.Instance.GetGameServices();
        // The UnitySocial variant offers only a retry, so its callback is not called with false
        // from here; the other variant also lets the player give up with false.
        if (gameServices is UnitySocial)
        {
            Dialogs.Error(ScriptLocalization.GameCenter.ConnectionFail,
                          ScriptLocalization.Dialog.PleaseTryAgain,
                          () => ConnectAndLoad(callback));
        }
        else
        {
            Dialogs.Error(ScriptLocalization.GooglePlay.ConnectionFail,
                          ScriptLocalization.Dialog.PleaseTryAgain,
                          () => ConnectAndLoad(callback),
                          () => callback(false, null));
        }
    }

    public static void TrySaveSessionToken(string sessionToken, Action<bool> callback)
    {
        var gsp = Singleton<GameServicesProvider>.Instance;

        if (IsConnected())
        {
            // An empty token is saved as null, so the stored token and flag treat it as absent.
            if (string.IsNullOrEmpty(sessionToken)) sessionToken = null;
            var waitDialog = Dialogs.Wait(ScriptLocalization.Dialog.Loading, ScriptLocalization.Dialog.PleaseWait);
            gsp.GetGameServices().SaveUserId(sessionToken, result =>
            {
                waitDialog.Hide();
                if (result)
                {
                    // The parameter hides the static field, hence the class name here.
                    GameServicesHelper.sessionToken = sessionToken;
                    UpdateSessionTokenAvailable();
                    callback(true);
                }
                else
                {
                    Log.Error(TAG, "Token not saved in GameServices");
                    // The retry reuses the already normalized token.
                    Dialogs.Error(ScriptLocalization.Dialog.Warning,
                                  ScriptLocalization.GooglePlay.TokenSaveError,
                                  () => TrySaveSessionToken(sessionToken, callback),
                                  () => callback(false));
                }
            });
        }
        else
        {
        	// Not connected: fails at once without a dialog.
        	callback(false);
        }
    }

    /// <summary>
    /// Reads the token last loaded from or saved to the game services, and sets the flag only if it
    /// is not null; once true, it never resets.
    /// </summary>
    static void UpdateSessionTokenAvailable() {
        if (sessionToken != null) {
            isSessionTokenAvailable = true;
        }
    }

    public static bool IsSessionTokenAvailable
    {
        get { return isSessionTokenAvailable; }
    }

    public static bool IsConnected()
    {
        var gsp = Singleton<GameServicesProvider>.Instance;
        return gsp.IsGameServicesAvailable() && gsp.GetGameServices().IsAuthenticated();
    }
}
