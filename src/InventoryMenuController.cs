/// <summary>
/// The start menu's inventory screen; it holds the dialog that answers a video ad.
/// </summary>
public class InventoryMenuController : Singleton<InventoryMenuController>
{
    public InventoryDialog adsDialog;
}
