/*
 * Runs the shooting-range menu through one static Instance, set in Awake and kept across scene
 * loads with DontDestroyOnLoad. Initialize turns on the camera and the menu, then gives the coins
 * panel three line costs from the game config. Hits on targets go to one UI target, and exit goes
 * back to the inventory menu.
 */
using Ballistics;
using UnityEngine;
using UnityEngine.UI;


public class SHRMenuController : MonoBehaviour
{

    public static SHRMenuController Instance;

	public UI_SHRTarget shrTarget;

    public UI_SHRCoinDrop coinDropPanel;

    public UI_CoinsPanel coinsPanel;
    public InfoPanel infoPanel;



	public GameObject cameraObj;

	void Awake()
	{
        DontDestroyOnLoad(this);

	    Instance = this;
	}

	void Start()
	{
		
	}

    public void OnExitClicked()
    {
        // The destination is set before Exit() so it is already in place when Exit runs.
        ShootingRangeController.Instance.exitTo = ShootingRangeController.ExitNavigation.InventoryMenu;
        ShootingRangeController.Instance.Exit();
    }

    public void Initialize()
    {
        SetActive(true);

        coinsPanel.SetCoinsQuantity(Singleton<GameConfigService>.Instance.GetIntConfig("SH_EASY_LINE_COST"), 
                    Singleton<GameConfigService>.Instance.GetIntConfig("SH_MIDDLE_LINE_COST"), Singleton<GameConfigService>.Instance.GetIntConfig("SH_HARD_LINE_COST"));
    }

	public void SetActive(bool isEnabled)
	{
		cameraObj.SetActive(isEnabled);
		gameObject.SetActive(isEnabled);
	}

	public void OnTargetHit(SHRTarget target)
	{
        print(shrTarget.name);
        // The same UI target is hit whichever SHRTarget was struck; only the hit direction is
        // taken from it.
        shrTarget.OnHit(target.hitInfo.dir);
	}

	void Update()
	{
		
	}

}
