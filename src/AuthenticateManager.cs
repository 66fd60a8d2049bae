/*
 * Gets a session token when the app starts and then starts data loading. Start caches the game
 * services provider, then calls Authenticate, which picks the first usable source: a cloud lookup
 * through game services, a locally stored token, or a server lookup by the device account's email.
 * Any path that finds no token falls back to Registration. Each path ends in LoadData, which hands
 * off to DataLoadService.
 */
using Core;
using UnityEngine;

public class AuthenticateManager : Singleton<AuthenticateManager>
{
    private GameServicesProvider gameServicesProvider;

    static private string TAG = "AuthenticateManager";

    void Start()
    {
        // The provider must be cached before Authenticate runs, because Authenticate reads it
        // first.
        gameServicesProvider = GameServicesProvider.Instance;
        this.Authenticate();
    }

    public void Authenticate()
    {
        // A locally stored token is checked only when game services are unavailable; when they are
        // available, the token comes from the cloud lookup.
        if (gameServicesProvider.IsGameServicesAvailable())
        {
            TryConnectGameServices();
        }
        else
        if (SessionToken.Get() != null)
        {
            LoadData();
        }
        else
        {
            TryGetTokenByEmail();
        }
    }

    private void TryConnectGameServices()
    {
        Log.Info(TAG, "Connecting to google play services");

        // Success with a null token leads to registering a new user, while a failed connection
        // falls back to the email lookup.
        GameServicesHelper.ConnectAndLoad((success, sessionToken) =>
        {
            if (success)
            {

                if (sessionToken != null)
                {
                    SessionToken.Set(sessionToken);
                    LoadData();
                }
                else
                {
                    Registration();
                }

            }
            else
            {
                TryGetTokenByEmail();
            }
        });

    }

    private void TryGetTokenByEmail()
    {
        Log.Info(TAG, "TrySignInByEmail");
        var email = Utilities.GetAndroidAccountName();
        // With no account name, the server lookup is skipped and a new user is registered.
        if (email != null)
        {
            var promise = ObtatixClient.GetTokenByEmail(email);
            ObtatixClientUtils.ObtatixCompleteWithDialog<string>(promise, (token) =>
            {
                if (token != null)
                {
                    SessionToken.Set(token);
                    LoadData();
                }
                else
                {
                    Registration();
                }
            }, null);

        }
        else
        {
            Registration();
        }
    }

    /// <summary>
    /// The new token is stored locally first and then offered to game services; LoadData runs in
    /// the save callback whatever its success flag is.
    /// </summary>
    public void Registration()
    {
        Log.Info(TAG, "Registration New user");
        var promise = ObtatixClient.Registration();

        ObtatixClientUtils.ObtatixCompleteWithDialog<string>(promise, (token) =>
        {
            SessionToken.Set(token);
            Log.Info(TAG, "Registration new user success " + token);
            GameServicesHelper.TrySaveSessionToken(token, (success) =>
            {
                LoadData();
            });
        }, null);
    }

    private void LoadData()
    {
        Log.Info(TAG, "Loading data with token " + SessionToken.Get());
        DataLoadService.Instance.Load();
    }
}
