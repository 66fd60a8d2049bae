/*
 * Drives the coin store page: three paid coin packs, a shooting-range entry and a video entry.
 * Awake wires each entry's click action and parks the packs in Waiting, so their clicks do
 * nothing. OnGetPrices, OnGetConfigs and the video-ad hooks are overrides of StorePanelController
 * that later fill prices and titles and switch entries on or off. A successful purchase credits
 * the pack to the profile and then starts a sync whose result and error are both ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePanelCoins : StorePanelController
{
  public StorePanelItem videoPanelCoin;
  public StorePanelItem SHRPanel;

  public StorePanelItem pack1PanelCoin;
  public StorePanelItem pack2PanelCoin;
  public StorePanelItem pack3PanelCoin;

  /// <summary>
  /// Set only by OnGetPrices, so Awake can tell whether prices were already delivered.
  /// </summary>
  private bool isPricesInitialized = false;

  void Awake()
  {
    // Skipped when prices arrived first, so Waiting does not overwrite prices that are already
    // shown and re-block the packs.
    if (!isPricesInitialized)
    {
      pack1PanelCoin.SetState(StorePanelItem.States.Waiting);
      pack2PanelCoin.SetState(StorePanelItem.States.Waiting);
      pack3PanelCoin.SetState(StorePanelItem.States.Waiting);
    }

    // Opens the shooting-range scene and closes this panel.
    SHRPanel.SetAction(() =>
    {
      ShootingRangeController.Instance.InitializeScene();
      Hide();
    });

    // This entry needs no price, so it can be clicked at once.
    SHRPanel.SetState(StorePanelItem.States.Enabled);

    pack1PanelCoin.SetAction(() =>
    {
      // The callback reports only success. On failure nothing is added and no sync runs.
      Singleton<InAppManager>.Instance.Purchase(InAppProductId.COINS_PACK1, (success) =>
      {
        if (success)
        {
          Singleton<ProfileManager>.Instance.AddPack(InAppProductId.COINS_PACK1);
          ObtatixClientUtils.ObtatixComplete<string>(ObtatixClient.Sync(), (_) => { }, (_) => { });
        }
      });
    });

    pack2PanelCoin.SetAction(() =>
    {
      Singleton<InAppManager>.Instance.Purchase(InAppProductId.COINS_PACK2, (success) =>
      {
        if (success)
        {
          Singleton<ProfileManager>.Instance.AddPack(InAppProductId.COINS_PACK2);
          ObtatixClientUtils.ObtatixComplete<string>(ObtatixClient.Sync(), (_) => { }, (_) => { });
        }
      });
    });

    pack3PanelCoin.SetAction(() =>
    {
      Singleton<InAppManager>.Instance.Purchase(InAppProductId.COINS_PACK3, (success) =>
      {
        if (success)
        {
          Singleton<ProfileManager>.Instance.AddPack(InAppProductId.COINS_PACK3);
          ObtatixClientUtils.ObtatixComplete<string>(ObtatixClient.Sync(), (_) => { }, (_) => { });
        }
      });
    });
  }

  public override void OnGetPrices(InAppProductSuccessEvent e)
  {
    // Marks prices as delivered so a later Awake keeps these states.
    isPricesInitialized = true;

    pack1PanelCoin.SetState(StorePanelItem.States.Enabled);
    pack2PanelCoin.SetState(StorePanelItem.States.Enabled);
    pack3PanelCoin.SetState(StorePanelItem.States.Enabled);

    // Each product's price string goes straight into the matching pack's price text.
    var detail = e.GetProduct(InAppProductId.COINS_PACK1);
    pack1PanelCoin.SetPrice(detail.Price);
    detail = e.GetProduct(InAppProductId.COINS_PACK2);
    pack2PanelCoin.SetPrice(detail.Price);
    detail = e.GetProduct(InAppProductId.COINS_PACK3);
    pack3PanelCoin.SetPrice(detail.Price);
  }

  /// <summary>
  /// Titles read "+" plus the configured count, for example 500 gives "+500". SetState(Waiting)
  /// replaces the title with "Loading", so a title set before that call is lost.
  /// </summary>
  public override void OnGetConfigs()
  {
    pack1PanelCoin.SetTitle("+" + Singleton<GameConfigService>.Instance.GetIntConfig("COINS_PACK1"));
    pack2PanelCoin.SetTitle("+" + Singleton<GameConfigService>.Instance.GetIntConfig("COINS_PACK2"));
    pack3PanelCoin.SetTitle("+" + Singleton<GameConfigService>.Instance.GetIntConfig("COINS_PACK3"));
  }

  public override void OnVideoAdsAvailable()
  {
    videoPanelCoin.SetState(StorePanelItem.States.Enabled);
  }

  public override void OnVideoAdsUnavailable()
  {
    // Waiting shows the loading animation and ignores clicks until ads become available again.
    videoPanelCoin.SetState(StorePanelItem.States.Waiting);
    videoPanelCoin.imgIcon.color = videoPanelCoin.colorDisabled;

  }

  // Update is called once per frame
  void Update()
  {

  }
}
