/*
 * Compares the app version with the APP_VERSION game config once the config is ready, and asks the
 * user to update through Google Play. Awake registers the component with EventPublisher so that
 * GameConfigReady is called. A differing version goes to ProcessNewVersion, which chooses between
 * an optional update dialog and a required one that keeps coming back.
 */
using I2.Loc;
using UnityEngine;

public class CheckForUpdates : MonoBehaviour
{
    private static string TAG = "CheckForUpdates";

    void Awake()
    {
        EventPublisher.Register(this);
    }

    [EventListener]
    public void GameConfigReady(GameConfigReadyEvent e)
    {
        string newVersion = Singleton<GameConfigService>.Instance.GetStringConfig("APP_VERSION");
        Log.Info(TAG, "Current version is " + ApplicationController.appVersion);
        Log.Info(TAG, "New version is " + newVersion);

        // An absent config value or an exact string match ends the check here.
        if (newVersion != null && ApplicationController.appVersion.Equals(newVersion) == false)
        {
            ProcessNewVersion(newVersion);
        }
    }

    void ProcessNewVersion(string newVersion)
    {
        // Each part takes three digits before comparing: "1.2.3" becomes 1002003, so "1.10.0"
        // is above "1.9.3". A non-numeric part throws.
        int currentVersion = int.Parse(string.Concat(System.Array.ConvertAll(ApplicationController.appVersion.Split('.'), p => p.PadLeft(3, '0'))));
        int updatedVersion = int.Parse(string.Concat(System.Array.ConvertAll(newVersion.Split('.'), p => p.PadLeft(3, '0'))));
        // A local build newer than the server's, such as 1.3.0 against 1.2.9, shows no dialog.
        if (currentVersion > updatedVersion) return;

        // Dropping the last part compares everything but the final part. 1.2.3 versus 1.2.5
        // gives 1002 and 1002, an optional update; 1.2.3 versus 1.3.0 gives 1002 and 1003, a
        // required one.
        currentVersion /= 1000;
        updatedVersion /= 1000;


        if (updatedVersion == currentVersion)
        {
            var dlg = Dialogs.New(ScriptLocalization.Dialog.Warning, ScriptLocalization.NewVersion.UpdateAvailable, false);
            var download = new ButtonType(ScriptLocalization.NewVersion.Download);
            var cancel = new ButtonType(ScriptLocalization.NewVersion.Cancel);
            dlg.SetButtonTypes(new ButtonType[]
            {
              download, cancel
            });
            
            // Only Download opens the store; Cancel just closes the optional dialog.
            dlg.ShowWithResult(result => {
                if (result == download)
                {
                    UpdateApplication();
                }
            });
        }
        else 
        {
            var dlg = Dialogs.New(ScriptLocalization.Dialog.Warning, ScriptLocalization.NewVersion.UpdateIsRequired, false);
            var download = new ButtonType(ScriptLocalization.NewVersion.Download);
            dlg.SetButtonTypes(new ButtonType[]
            {
              download
            });
            // Any close opens the store and then runs the whole check again, so the required
            // dialog returns after each press.
            dlg.ShowWithResult(result =>
            {
                UpdateApplication();
                ProcessNewVersion(newVersion);
            });
        }
    }

    private void UpdateApplication()
    {
        GooglePlayUtil.OpenGooglePlayForUpdate();
    }
}
