/*
 * Controls a sign-in button that links the player's account to game services. The button starts
 * hidden. Once ProfileManager is ready, a live connection with a session token marks the profile
 * as connected; otherwise the button is shown if the profile is not yet flagged connected.
 * Pressing the button runs GameServicesSignIn, which connects and then either authenticates again
 * or saves the current session token.
 */
using UnityEngine;
using I2.Loc;

public class LinkAccountToGameServices : Singleton<LinkAccountToGameServices> {
    public GameObject signInButton;

    // Use this for initialization
    void Awake () {
        EventPublisher.Register(this);

        signInButton.SetActive(false);
    }
	
	[EventListener]
	public void PlayerLoaded(ProfileManagerReadyEvent e)
	{
		// On iPhone the button is never shown and the profile is not updated here.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return;
		}

        if(GameServicesHelper.IsConnected() && GameServicesHelper.IsSessionTokenAvailable)
        {
            Singleton<ProfileManager>.Instance.GameServiceConnected();
        } else if(!Singleton<ProfileManager>.Instance.PlayerData.GameServicesConnected) {
	         signInButton.SetActive(true);
	    }
	}

    public void GameServicesSignIn()
    {
        if(Singleton<ProfileManager>.Instance.PlayerData.GameServicesConnected)
        {
            return;
        }

        GameServicesHelper.ConnectAndLoad((bool success, string sessionToken) =>
        {
            if(success)
            {
                // When the service returns a token, the stored token is cleared before
                // authenticating again.
                if(sessionToken != null)
                {
                    SessionToken.Set(null);
                    signInButton.SetActive(false);
                    Singleton<AuthenticateManager>.Instance.Authenticate();
                } else {
                    GameServicesHelper.TrySaveSessionToken(SessionToken.Get(), (bool connected) =>
                    {
                        if(connected) 
                        {
                            Singleton<ProfileManager>.Instance.GameServicesSignIn();
                            signInButton.SetActive(false); 
                        }
                    });
                }

                return;
            }

			// On failure, the dialog's retry action runs the whole sign-in again and the other
			// action does nothing.
			Dialogs.Error(ScriptLocalization.GooglePlay.ConnectionFail, ScriptLocalization.Dialog.PleaseTryAgain, () => { GameServicesSignIn(); }, () => { });
        });
    }
}
