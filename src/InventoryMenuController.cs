using System.Collections.Generic;

/// <summary>
/// The start menu's inventory screen: it holds the dialog that answers a video ad, and hands the
/// store's prices and the config's pack sizes to the store panels, shown or not.
/// </summary>
public class InventoryMenuController : Singleton<InventoryMenuController>
{
    public InventoryDialog adsDialog;
    public List<StorePanelController> storePanels = new List<StorePanelController>();

    void Awake()
    {
        EventPublisher.Register(this);
    }

    [EventListener]
    public void OnInAppLoaded(InAppProductSuccessEvent e)
    {
        storePanels.ForEach(panel => panel.OnGetPrices(e));
    }

    [EventListener]
    public void OnGameConfigReady(GameConfigReadyEvent e)
    {
        storePanels.ForEach(panel => panel.OnGetConfigs());
    }
}
