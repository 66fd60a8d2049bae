/// <summary>
/// Something the armory can present in the case opener: a skin or a mask, by its number and kind.
/// </summary>
public interface IArmoryPresentable
{
    int GetInventoryNO();
    CaseOpeningObject.InventoryType GetType();
}
