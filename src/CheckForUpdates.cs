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
        // Nothing is prompted if the config has no APP_VERSION (null).
        string newVersion = Singleton<GameConfigService>.Instance.GetStringConfig("APP_VERSION");
        Log.Info(TAG, "Current version is " + ApplicationController.appVersion);
        Log.Info(TAG, "New version is " + newVersion);

        if (newVersion != null && ApplicationController.appVersion.Equals(newVersion) == false)
        {
            ProcessNewVersion(newVersion);
        }
    }

    void ProcessNewVersion(string newVersion)
    {
        // Dots are removed before comparing. "1.2.3" becomes 123. Version parts with different
        // digit counts can compare wrongly, and a non-numeric part throws.
        int currentVersion = int.Parse(ApplicationController.appVersion.Replace(".", string.Empty));
        int updatedVersion = int.Parse(newVersion.Replace(".", string.Empty));
        if (currentVersion > updatedVersion) return;

        // Dropping the last digit compares everything but the final part. 123 versus 125 gives 12
        // and 12, an optional update; 123 versus 130 gives 12 and 13, a required one.
        currentVersion /= 10;
        updatedVersion /= 10;


        if (updatedVersion == currentVersion)
        {
            var dlg = Dialogs.New(ScriptLocalization.Dialog.Warning, ScriptLocalization.NewVersion.UpdateAvailable, false);
            var download = new ButtonType(ScriptLocalization.NewVersion.Download);
            var cancel = new ButtonType(ScriptLocalization.NewVersion.Cancel);
            dlg.SetButtonTypes(new ButtonType[]
            {
              download, cancel
            });
            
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
            // The required-update dialog shows itself again after any answer, so the player cannot
            // dismiss it.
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
