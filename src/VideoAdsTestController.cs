/*
 * Test screen for video ads. It registers for events so its listener shows "IsReady" when ads
 * become available, and ShowAppoDeal requests an ad under the code "Test" and shows whether it
 * failed or succeeded.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAdsTestController: MonoBehaviour
{
    public Text stateText;

    void Awake()
    {
        EventPublisher.Register(this);
    }

    [EventListener]
    public void VideoAdsReady(NewVideoAdsAvailableEvent newEvent)
    {
        stateText.text = "IsReady";
    }

    public void ShowAppoDeal()
    {
        VideoAdsManagerController.Instance.ShowVideoAds("Test",
            (VideoAdsShowResult result) => {
                if (result == VideoAdsShowResult.Failed)
                {
                    stateText.text = "Show appodeal failed";
                }
                else
                {
                    stateText.text = "Show appodeal success";
                }
            });
    }
}
