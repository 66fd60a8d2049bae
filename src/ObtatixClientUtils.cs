/*
 * Runs backend request observables and turns their outcome into typed callbacks. ObtatixComplete
 * registers the bundled certificate on first use, subscribes, deserializes the response text into
 * T and maps failures to ObtatixException. ObtatixCompleteWithDialog wraps it with a wait dialog
 * and error dialogs whose button resubscribes to the same observable, passing only server-reported
 * errors to the caller. BuildException decides between a parsed server error and a wrapped
 * transport error.
 */
using I2.Loc;
using UnityEngine;
using UniRx;
using Obtatix;
using System;

/// <summary>
/// Util methods for obtatix request observables
/// </summary>
public static class ObtatixClientUtils
{

    private const string TAG = "ObtatixClientUtils";

    /// <summary>
    /// Set only after AddCertificate returns, so a failed registration is attempted again on the
    /// next request.
    /// </summary>
    private static bool isInitialized;

    static ObtatixClientUtils()
    {
    }

    private static void AddCertIfNeed()
    {
        if (isInitialized) return;
        // A PEM certificate handed to AndroidHttpsHelper once per process.
        string obtatixCertificate = "-----BEGIN CERTIFICATE-----\nMIID2jCCAsICCQDqtvWY0NLLGzANBgkqhkiG9w0BAQsFADCBrjELMAkGA1UEBhMC\nUlUxEjAQBgNVBAgMCVRhdGFyc3RhbjEOMAwGA1UEBwwFS2F6YW4xHDAaBgNVBAoM\nE2JhcnNpYy5heGxlYm9sdC5jb20xHDAaBgNVBAsME2JhcnNpYy5heGxlYm9sdC5j\nb20xHDAaBgNVBAMME2JhcnNpYy5heGxlYm9sdC5jb20xITAfBgkqhkiG9w0BCQEW\nEmFiaXJhdjkwQGdtYWlsLmNvbTAeFw0xNjA1MzAxMjIzNTZaFw0xNzA1MzAxMjIz\nNTZaMIGuMQswCQYDVQQGEwJSVTESMBAGA1UECAwJVGF0YXJzdGFuMQ4wDAYDVQQH\nDAVLYXphbjEcMBoGA1UECgwTYmFyc2ljLmF4bGVib2x0LmNvbTEcMBoGA1UECwwT\nYmFyc2ljLmF4bGVib2x0LmNvbTEcMBoGA1UEAwwTYmFyc2ljLmF4bGVib2x0LmNv\nbTEhMB8GCSqGSIb3DQEJARYSYWJpcmF2OTBAZ21haWwuY29tMIIBIjANBgkqhkiG\n9w0BAQEFAAOCAQ8AMIIBCgKCAQEA6UWrCtCv3rR8SFPq/OzHOUY7tgyKmxwy3mC1\neZOrZcESJ9ma6sYpo0Uf2mcFjQeg59ZBRxKOUS24IC46ey6+HG9AiP0pfw1BRacT\n3waLAT4HNTRNAM+xy8xZXYqCiZRgqdaJGGEnXPl0YVh/doGhPIO7zzFE8q6n3ga/\nbkNstFGJaOA5szC3kRuJQe82aN9Su6wp18YGxzDphzyfja+Uh7nXC495fLRaJtEs\nkD5awg7qVWJthlQETr0Qu0MFKtLOLGb4kBWJWwWWo22h3/17A0782ShouQ963ruo\nXOL+Ov+S9P2ZHo16Lox2c6Y8Itz2TBhpRR1dlmHMNA1YLoVIXwIDAQABMA0GCSqG\nSIb3DQEBCwUAA4IBAQCME25OvJLQuVxhV3rbtLyKCJCSAgr3SWAaOWhUQ6gSWd6k\nsdhpIg16GI6uZ91wgs2J3mEzQHqFcPe2O7oEGDNDZ51ZEhrWsC+3M3QhuYd63aof\nxKLgyJesAX9wjSLSka04KigdYMyQFGwAuO7KLTydEqlM55IlUlSYQvzXhKa90GfR\nOGqmu2cESyRhJOqzL9puXduEmy6BrskZGK5e4LWvE7kbYKlC8cotb+23BBq+Zavo\nPu28hD334pG5u3FE4JMLsRiB8yaMR9uCml4ZTSjWoQEiZpsoN6GkKpfu1H3sAO/Z\nAYrRNHEdC8m3k7LeTzqen+DKT4Cc0nbnY9RHxqiX\n-----END CERTIFICATE-----";
        AndroidHttpsHelper.AddCertificate(obtatixCertificate);
        isInitialized = true;
    }

    public static void ObtatixComplete<T>(this IObservable<string> observable, Action<T> onSuccess, Action<ObtatixException> onFail)
    {
        try
        {
            AddCertIfNeed();
        }
        catch (Exception ex)
        {
            // A certificate failure is logged and the request still goes ahead.
            Log.Error(TAG, "FATAL, Cert Error. " + ex.Message);
        }
        observable.Subscribe
        ( 
            (x) => 
            {
                Log.Info(TAG, x);
                T value = default(T);
                // Parsing depends on T. For any T other than string, a non-empty body is parsed as
                // JSON and an empty body leaves default(T), so ObtatixComplete<UserDto> on an
                // empty response calls onSuccess(null). For string, an empty body becomes null.
                if (!String.IsNullOrEmpty(x) && typeof(T) != typeof(string))
                {
                    value = JsonUtility.FromJson<T>(x);
                }
                else if (typeof(T) == typeof(string))
                {
                    if (String.IsNullOrEmpty(x)) x = null;
                    // Convert.ChangeType returns null for a null string, so onSuccess sees null
                    // rather than an empty string.
                    value = (T)Convert.ChangeType(x, typeof(T));
                }
                onSuccess(value);
            },
            (ex) => 
            {
                Debug.LogError(ex);
                if (ex is WWWErrorException)
                {
                    onFail(BuildException((WWWErrorException)ex));
                }
                else
                {
                    // Errors other than WWWErrorException reach onFail as null, which
                    // ObtatixCompleteWithDialog treats as a connection failure.
                    onFail(null);
                }
            }
        );
    }

    public static void ObtatixCompleteWithDialog<T>(this IObservable<string> observable, Action<T> onSuccess, Func<ObtatixException,bool> onFail = null)
    {
        Debug.Log("SSS:" + ScriptLocalization.Dialog.PleaseWait);
        // A new wait dialog is created on every call, including each retry, and is hidden on both
        // outcomes.
        Dialog waitDialog = Dialogs.Wait(ScriptLocalization.Dialog.Loading, ScriptLocalization.Dialog.PleaseWait);
        observable.ObtatixComplete<T>
        (  
            (x) =>
            {
                waitDialog.Hide();
                onSuccess(x);
            },
            (ex) => 
            {
                waitDialog.Hide();

                // The branches are checked in order, and the first three always show a retry
                // dialog without consulting onFail. Only an exception carrying a parsed server
                // response reaches the final else branch.
                if (ex != null && ex.IsInternetConnectionNotAvailable())
                {
                    Dialogs.Error(ScriptLocalization.Dialog.Warning, ScriptLocalization.Obtatix.PleaseCheckYourInternetConnection, 
                        () => ObtatixCompleteWithDialog(observable, onSuccess, onFail));
                }
                else if (ex != null && ex.IsServerNotAvailable())
                {
                    Dialogs.Error(ScriptLocalization.Dialog.Warning, ScriptLocalization.Obtatix.ServerNotAvailable,
                        () => ObtatixCompleteWithDialog(observable, onSuccess, onFail));
                }
                else if (ex == null || ex.IsUnknownError())
                {
                    Dialogs.Error(ScriptLocalization.Dialog.Warning, ScriptLocalization.Obtatix.ConnectionFailed,
                        () => ObtatixCompleteWithDialog(observable, onSuccess, onFail));
                }

                else
                {
                    // If onFail returns true, it has handled the error. If it returns false, or
                    // there is no onFail, the server's message is shown with a retry button.
                    if (onFail == null || onFail(ex) == false)
                    {
                        Dialogs.Error(ScriptLocalization.Dialog.Warning, ex.GetMessage(),
                            () => ObtatixCompleteWithDialog(observable, onSuccess, onFail));
                    }
                }

                // Runs after every failure, including ones that onFail handled.
                Singleton<StatisticsManager>.Instance.LogException("Connection failed: " + (ex != null ? ex.StackTrace : null), false);
            }
        );
    }

    /// <summary>
    /// Only an HTTP 500 body is parsed as ObtatixErrorResponse. Any other status, or a parse
    /// failure, gives an exception that wraps the transport error.
    /// </summary>
    public static ObtatixException BuildException(WWWErrorException ex)
    {
        try
        {
            // Returning the parsed form matters: an errorResponse makes IsUnknownError false,
            // which routes the error to onFail in ObtatixCompleteWithDialog.
            if (ex.WWW != null && ex.StatusCode == 500)
            {
                ObtatixErrorResponse errorResponse = JsonUtility.FromJson<ObtatixErrorResponse>(ex.WWW.text);
                if (errorResponse != null)
                {
                    return new ObtatixException(errorResponse);
                }
            }
        }
        catch (Exception e)
        {
            Log.Error(TAG, "Fail parse error message, " + e);
        }
        return new ObtatixException(ex);
    }
}
