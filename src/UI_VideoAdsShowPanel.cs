/*
 * Offers a video ad between matches for a configured number of seconds and logs whether the player
 * accepted. Each Show adds a hide handler that logs "No" unless OnShowClicked cleared isCanceled
 * first. UI_Window.Hide drops the handlers after calling them, so handlers don't pile up across
 * Shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_VideoAdsShowPanel : UI_Window 
{
    private bool isCanceled;

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public override void Show()
    {
        isCanceled = true;
        SetWindowLifetime(Singleton<GameConfigService>.Instance.GetFloatConfig("MATCH_CONFIG_HIDE_ADS_TIME"));
        onHide += OnHideAction;
    	base.Show();
    }

    private void OnHideAction()
    {
        if(isCanceled)
            Singleton<StatisticsManager>.Instance.LogEvent("ShowVideoAdsBetwenMatch", "No", null);
    }

    public void OnShowClicked()
    {
        // Must come before Hide, or the hide handler would also log "No".
        isCanceled = false;
        Hide();
        Singleton<SoundManager>.Instance.PlaySound(Singleton<SoundStore>.Instance.onClickSound1);
        GameController.instance.VideoAdsShowClicked();
        Singleton<StatisticsManager>.Instance.LogEvent("ShowVideoAdsBetwenMatch", "Yes", null);
    }

    public void OnCancelClicked()
    {
        
        Singleton<SoundManager>.Instance.PlaySound(Singleton<SoundStore>.Instance.onClickSound1);
        Hide();
    }

    public override void Update()
    {
    	base.Update();
    }
}
