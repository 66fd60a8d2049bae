/*
 * Models inventory items. InventoryData describes an item by ids, a name, and integer codes and
 * prices held in SafeInt wrappers, mirroring InventoryDto. PlayerInventoryData marks one item
 * owned by the player with a selected flag. DataToDtoMapper sends a PlayerInventoryData back to
 * the server as the item's Id plus the flag.
 */
using System;

public class InventoryData
{
    private String id;
    private String code;
    private String name;
    private SafeInt numberCode = new SafeInt();
    private SafeInt saleCost = new SafeInt();
    private SafeInt cost = new SafeInt();

    public String Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public String Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }

    public String Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public int NumberCode
    {
        get
        {
            return numberCode.Value;
        }
        set
        {
            numberCode.Value = value;
        }
    }

    public int SaleCost
    {
        get
        {
            return saleCost.Value;
        }
        set
        {
            saleCost.Value = value;
        }
    }

    public int Cost
    {
        get
        {
            return cost.Value;
        }
        set
        {
            cost.Value = value;
        }
    }
}

/// <summary>
/// Holds no copy of the item's fields, only a reference to an InventoryData, so its id and prices
/// come from that object.
/// </summary>
public class PlayerInventoryData
{
    private InventoryData inventory;
    private bool selected;

    public InventoryData Inventory
    {
        get
        {
            return inventory;
        }
        set
        {
            inventory = value;
        }
    }

    public bool Selected
    {
        get
        {
            return selected;
        }
        set
        {
            selected = value;
        }
    }
}
