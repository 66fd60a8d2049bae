/*
 * Runs the shooting-range economy. Initialize reads the coin cost of each of the three lines from
 * config and mirrors the profile's bullet and coin counts into the info panel. OnShoot spends a
 * bullet through the profile, and OnTargetHit turns a hit into coins. Initialize must run before
 * hits are scored, since the line costs stay 0 until then.
 */
using UnityEngine;



public class SHRManager : MonoBehaviour
{
    public static SHRManager Instance;
    [HideInInspector]
    private int line1Cost,line2Cost, line3Cost;
    public static string TAG = "SHRManager";

    [HideInInspector]
    public int cartrigeCount{
        get {
           return  cartrigeCount_safe.Value;
        }
        set { 
            cartrigeCount_safe.Value = value;
        }
    }

    /// <summary>
    /// Backs cartrigeCount; the property reads and writes through its Value.
    /// </summary>
    private SafeInt cartrigeCount_safe = new SafeInt();

    void Awake(){
        Instance = this;
        // Registering lets the EventPublisher deliver NewVideoAdsAvailableEvent to
        // OnVideoAdsAvailable.
        EventPublisher.Register(this);

    }

    public void Initialize(){
        line1Cost = Singleton<GameConfigService>.Instance.GetIntConfig("SH_EASY_LINE_COST");
        line2Cost = Singleton<GameConfigService>.Instance.GetIntConfig("SH_MIDDLE_LINE_COST");
        line3Cost = Singleton<GameConfigService>.Instance.GetIntConfig("SH_HARD_LINE_COST");


        print("Profile MAnag "+Singleton<ProfileManager>.Instance.name);
      
        cartrigeCount = Singleton<ProfileManager>.Instance.PlayerData.ShootingRangeBullets;
        SHRMenuController.Instance.infoPanel.SetCoins(Singleton<ProfileManager>.Instance.PlayerData.Coins);
        SHRMenuController.Instance.infoPanel.SetCartriges(Singleton<ProfileManager>.Instance.PlayerData.ShootingRangeBullets);

        // The store panel is told whether a video is ready.
        if (Singleton<VideoAdsManagerController>.Instance.IsReady()){
            UI_PlayMenuController.instance.storePanelCartrige.OnVideoAdsAvailable();
        }else{
            UI_PlayMenuController.instance.storePanelCartrige.OnVideoAdsUnavailable();
        }
  
    }


    [EventListener]
    public void OnVideoAdsAvailable(NewVideoAdsAvailableEvent eventt){
        UI_PlayMenuController.instance.storePanelCartrige.OnVideoAdsAvailable();
    }


    public void OnShoot(){
        Singleton<ProfileManager>.Instance.Shoot();

        // The count is read back from the profile after Shoot instead of being decremented here,
        // so the panel always matches the profile.
        cartrigeCount = Singleton<ProfileManager>.Instance.PlayerData.ShootingRangeBullets;
        SHRMenuController.Instance.infoPanel.UpdateCartriges(cartrigeCount);

    }

    public void OnTargetHit(SHRTarget target){
        SHRMenuController.Instance.OnTargetHit(target);
        // Inner rings pay more: circle 1 gives a factor of 4 and circle 4 a factor of 1.
        int koef = 5 - target.hitInfo.circleNO;
        int baseCost = 0;
        // A lineIndex outside 1 to 3 leaves baseCost at 0, so the hit pays nothing.
        if (target.hitInfo.lineIndex==1)
            baseCost = line1Cost;
        if (target.hitInfo.lineIndex==2)
            baseCost = line2Cost;
        if (target.hitInfo.lineIndex == 3)
            baseCost = line3Cost;

        int lineNO = target.hitInfo.lineIndex;



        ShootingRangeShootEvent.LineType lType = ShootingRangeShootEvent.LineType.Easy;
        switch (lineNO) {
            case 1:
                lType = ShootingRangeShootEvent.LineType.Easy;
                break;
            case 2:
                lType = ShootingRangeShootEvent.LineType.Middle;
                break;
            case 3:
                lType = ShootingRangeShootEvent.LineType.Hard;
                break;

            default:
                Log.Error(TAG,"Unexpected lineNO "+ lineNO);
                break;
        }

        // The same reward, baseCost times koef, is published, added to the profile and shown. For
        // a line cost of 10 and circle 2, the factor is 3 and the reward is 30 coins.
        EventPublisher.Publish(new ShootingRangeShootEvent(lType,baseCost*koef));


        Singleton<ProfileManager>.Instance.AddCoins(baseCost*koef);
        SHRMenuController.Instance.infoPanel.SetCoins(Singleton<ProfileManager>.Instance.PlayerData.Coins);
        SHRMenuController.Instance.coinDropPanel.Show(baseCost*koef, koef);

    }
	// Use this for initialization
	void Start () {
    }

	// Update is called once per frame
	void Update () {
	}
}
