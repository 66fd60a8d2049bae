/*
 * Builds modal dialogs from one template kept in an object pool: New spawns and resets a copy, and
 * the static helpers add buttons and show it, routing the chosen button to caller actions.
 */
using System;
using I2.Loc;
using UnityEngine;

public class Dialogs : Singleton<Dialogs> {
    public Dialog dialog;

    void Awake()
    {
        ObjectPool.CreatePool(dialog, 3);
        // The template itself is hidden so only spawned copies appear.
        dialog.gameObject.SetActive(false);
    }

    public static Dialog Wait(string title, string contentText)
    {
        var waitDialog = New(title, contentText, true);
        waitDialog.Show();
        return waitDialog;
    }

    public static void Error(string title, string contentText)
    {
        var errorDialog = New(title, contentText);
        errorDialog.Show();
    }

    public static void Error(string title, string contentText, Action ok)
    {
        var errorDialog = New(title, contentText);
        var tryAgainType = new ButtonType(ScriptLocalization.Dialog.TryAgain);
        errorDialog.SetButtonTypes(tryAgainType);
        // With one button, ok runs whatever result comes back.
        errorDialog.ShowWithResult((type) => ok());
    }

    public static void Error(string title, string contentText, Action tryAgain, Action skip)
    {
        var errorDialog = New(title, contentText);
        var tryAgainType = new ButtonType(ScriptLocalization.Dialog.TryAgain);
        var skipType = new ButtonType(ScriptLocalization.Dialog.Continue);
        errorDialog.SetButtonTypes(tryAgainType, skipType);

        errorDialog.ShowWithResult((type) => {
            // Identity, not text, decides: only the exact tryAgainType instance made above counts,
            // and any other result goes to skip.
            if (object.ReferenceEquals(type, tryAgainType))
            {
                tryAgain();
            }
            else
            {
                skip();
            }
        });
    }

    public static Dialog New(string title = null, string contentText = null, bool wait = false)
    {
        return Instance.NewDialog(title, contentText, wait);
    }

    Dialog NewDialog(string title = null, string contentText = null, bool wait = false)
    {
        Dialog dialog = ObjectPool.Spawn<Dialog>(Instance.dialog);
        Utilities.CopyTransform(dialog.gameObject, this.dialog.gameObject);
        // A pooled dialog may carry its last title, text and buttons; these are cleared, with
        // SetButtonTypes given no types, before the new values are set.
        dialog.Title = null;
        dialog.ContentText = null;
        dialog.SetButtonTypes();
        dialog.Title = title;
        dialog.ContentText = contentText;
        dialog.Wait = wait;
        return dialog;
    }
}
