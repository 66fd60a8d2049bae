/*
 * Runs the store panel that sells shooting-range bullets through one rewarded video slot and two
 * paid packs. Awake wires each slot's click action, and the controller callbacks then fill in
 * prices, pack titles and whether a video can be shown. A finished video grants a random number of
 * bullets. When the wait feature is configured, it also counts views until a timer locks the video
 * slot. The isAdsLocked flag keeps availability checks from re-enabling the slot until
 * OnTimerTimeOut clears it.
 */
using ObtatixServices;
using UnityEngine;

public class StorePanelCartriges : StorePanelController
{
	public StorePanelItem videoPanelCartrige;

	public StorePanelItem pack1PanelCartrige;

	public StorePanelItem pack2PanelCartrige;

	/// <summary>
	/// Set when the view limit starts the wait timer. While it is true, CheckVideoAvailable and
	/// OnVideoAdsAvailable leave the video slot unchanged.
	/// </summary>
	private bool isAdsLocked;

	/// <summary>
	/// Set by OnGetPrices. If prices arrived before Awake, the packs are not reset to Waiting.
	/// </summary>
	private bool isPricesInitialized;

	private void Awake()
	{
		if (!isPricesInitialized)
		{
			pack1PanelCartrige.SetState(StorePanelItem.States.Waiting);
			pack2PanelCartrige.SetState(StorePanelItem.States.Waiting);
		}

		videoPanelCartrige.SetAction(() =>
		{
			// With no ad ready, the slot is only marked unavailable. Otherwise the ad is requested
			// and the panel hides.
			if (Singleton<VideoAdsManagerController>.Instance.IsReady())
			{
				Singleton<VideoAdsManagerController>.Instance.ShowVideoAds("Inventory", delegate(VideoAdsShowResult result)
				{
					// The result dialog comes from the start menu or from the play menu, depending
					// on the game mode.
					InventoryDialog inventoryDialog = null;
					if (ApplicationController.Instance.gameMode == ApplicationController.GameMode.OnStartMenu)
					{
						inventoryDialog = InventoryMenuController.Instance.adsDialog;
					}
					else
					{
						inventoryDialog = UI_PlayMenuController.instance.adsDialog;
					}
					if (result == VideoAdsShowResult.Success)
					{
						if (Singleton<GameConfigService>.Instance.GetBoolConfig("VIDEO_ADS_WAIT_ENABLED", false))
						{
							// Counts successful views. Once the count reaches
							// VIDEO_ADS_WAIT_COUNT, a timer of VIDEO_ADS_WAIT_INTERVAL starts and
							// the slot locks.
							Singleton<TimerManager>.Instance.curVideoShownCount++;
							if (Singleton<TimerManager>.Instance.curVideoShownCount >= Singleton<GameConfigService>.Instance.GetIntConfig("VIDEO_ADS_WAIT_COUNT"))
							{
								float waitInterval = Singleton<GameConfigService>.Instance.GetFloatConfig("VIDEO_ADS_WAIT_INTERVAL");
								Singleton<TimerManager>.Instance.SetTimer(waitInterval);
								videoPanelCartrige.GetComponent<UI_TimerlItem>().SetState(UI_TimerlItem.State.Running, waitInterval);
								isAdsLocked = true;
								OnVideoAdsUnavailable();
							}
						}
						int bullets = Singleton<GameConfigService>.Instance.GetIntConfig("VIDEO_ADS_CARTRIGE_AVERAGE");
						int spread = Singleton<GameConfigService>.Instance.GetIntConfig("VIDEO_ADS_CARTRIGE_SPREAD");
						// Unity's integer Range excludes its upper bound, so an average of 10 with
						// a spread of 3 gives 7 to 12 bullets.
						bullets += UnityEngine.Random.Range(-spread, spread);
						Singleton<ProfileManager>.Instance.AddBullets(bullets);
						inventoryDialog.SetType(InventoryDialog.Type.ItemSell);
						inventoryDialog.SetText("+" + bullets);
						inventoryDialog.SetTitle("Thanks for watching");
						// Closing the reward dialog rechecks the video slot and shows this panel
						// again.
						inventoryDialog.SetOnClickAction(delegate
						{
							inventoryDialog.Hide();
							CheckVideoAvailable();
							Show();
						});
						// Copies the profile's bullet total into the shooting range after the
						// reward.
						SHRManager.Instance.cartrigeCount = Singleton<ProfileManager>.Instance.PlayerData.ShootingRangeBullets;
					}
					else
					{
						inventoryDialog.SetType(InventoryDialog.Type.Info);
						inventoryDialog.SetText("Please, finish video");
						inventoryDialog.SetTitle("Failed");
						inventoryDialog.SetOnClickAction(delegate
						{
							CheckVideoAvailable();
							inventoryDialog.Hide();
						});
					}
				});
				Hide();
			}
			else
			{
				OnVideoAdsUnavailable();
			}
		});

		pack1PanelCartrige.SetAction(delegate
		{
			Singleton<InAppManager>.Instance.Purchase(InAppProductId.BULLETS_PACK1, delegate(bool success)
			{
				if (success)
				{
					Singleton<ProfileManager>.Instance.AddPack(InAppProductId.BULLETS_PACK1);
					// The pack is credited to the profile first, then a sync runs. Both completion
					// callbacks are empty, so the sync result is not acted on.
					ObtatixClientUtils.ObtatixComplete<string>(ObtatixClient.Sync(), delegate
					{
					}, delegate
					{
					});
				}
			});
		});

		pack2PanelCartrige.SetAction(delegate
		{
			Singleton<InAppManager>.Instance.Purchase(InAppProductId.BULLETS_PACK2, delegate(bool success)
			{
				if (success)
				{
					Singleton<ProfileManager>.Instance.AddPack(InAppProductId.BULLETS_PACK2);
					ObtatixClientUtils.ObtatixComplete<string>(ObtatixClient.Sync(), delegate
					{
					}, delegate
					{
					});
				}
			});
		});
	}

	public override void OnShow()
	{
		CheckVideoAvailable();
		// Each time the panel opens without a ready ad, the miss is logged under ShootingRange.
		if (!Singleton<VideoAdsManagerController>.Instance.IsReady())
		{
			Singleton<VideoAdsManagerController>.Instance.LogUnavailable("ShootingRange");
		}
	}

	private void CheckVideoAvailable()
	{
		// A running wait timer takes priority over ad readiness.
		if (isAdsLocked)
		{
			return;
		}
		if (!Singleton<VideoAdsManagerController>.Instance.IsReady())
		{
			OnVideoAdsUnavailable();
		}
		else
		{
			OnVideoAdsAvailable();
		}
	}

	public void OnTimerTimeOut()
	{
		// The lock is cleared first so that CheckVideoAvailable can enable the slot if an ad is
		// ready.
		isAdsLocked = false;
		CheckVideoAvailable();
		videoPanelCartrige.GetComponent<UI_TimerlItem>().SetState(UI_TimerlItem.State.Disabled);
	}

	public override void OnGetPrices(InAppProductSuccessEvent e)
	{
		isPricesInitialized = true;
		pack1PanelCartrige.SetState(StorePanelItem.States.Enabled);
		pack2PanelCartrige.SetState(StorePanelItem.States.Enabled);
		// Only the two packs are enabled and priced here; the video slot is untouched.
		InAppProductDetail product = e.GetProduct(InAppProductId.BULLETS_PACK1);
		pack1PanelCartrige.SetPrice(product.Price);
		product = e.GetProduct(InAppProductId.BULLETS_PACK2);
		pack2PanelCartrige.SetPrice(product.Price);
	}

	public override void OnGetConfigs()
	{
		pack1PanelCartrige.SetTitle("+" + Singleton<GameConfigService>.Instance.GetIntConfig("BULLET_PACK1"));
		pack2PanelCartrige.SetTitle("+" + Singleton<GameConfigService>.Instance.GetIntConfig("BULLET_PACK2"));
	}

	public override void OnVideoAdsAvailable()
	{
		if (!isAdsLocked)
		{
			videoPanelCartrige.SetState(StorePanelItem.States.Enabled);
			videoPanelCartrige.SetTitle("Watch Video");
		}
	}

	public override void OnVideoAdsUnavailable()
	{
		// This does not check the lock, which is why the reward handler can call it to disable the
		// slot when the timer starts.
		videoPanelCartrige.SetState(StorePanelItem.States.Waiting);
		videoPanelCartrige.imgIcon.color = videoPanelCartrige.colorDisabled;
	}
}
