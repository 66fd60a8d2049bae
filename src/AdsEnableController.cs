/*
 * Hides the no-ads button when game config arrives unless ENABLE_NO_ADS_INAPP is true; a missing
 * flag reads as false and so hides it.
 */
using I2.Loc;
using UnityEngine;

public class AdsEnableController : MonoBehaviour {

	public GameObject noAdsButton;

    void Awake () {
        EventPublisher.Register (this);
    }

    [EventListener]
    public void OnInAppLoaded (InAppProductSuccessEvent e) {


    }

    [EventListener]
	public void OnGameConfigReady (GameConfigReadyEvent e) {

		if ( !Singleton<GameConfigService>.Instance.GetBoolConfig( "ENABLE_NO_ADS_INAPP", false ) ) {

			noAdsButton.SetActive (false);
		}
	}
}
