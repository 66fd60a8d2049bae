/// <summary>
/// Pairs an InventoryData with a long weight held in a SafeLong; CaseInventoryDto carries the same
/// entry with the inventory as a string.
/// </summary>
public class CaseInventoryData
{
    private InventoryData inventory;
    private SafeLong weight = new SafeLong();

    public InventoryData Inventory {
        get
        {
            return inventory;
        }
        set
        {
            inventory = value;
        }
    }

    public long Weight
    {
        get
        {
            return weight.Value;
        }
        set
        {
            weight.Value = value;
        }
    }
}
