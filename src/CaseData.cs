/*
 * Client-side model of a case: string identifiers, integer codes and prices, and a list of
 * weighted inventory entries. The integers are stored in SafeInt wrappers and exposed as plain int
 * properties. It mirrors the fields of CaseDto, whose inventory entries are CaseInventoryDto.
 */
using System;
using System.Collections.Generic;

public class CaseData
{
    private String id;
    private String code;
    private String name;
    private SafeInt numberCode = new SafeInt();
    private SafeInt cost = new SafeInt();
    private SafeInt saleCost = new SafeInt();
    /// <summary>
    /// Starts empty, but the setter accepts null, unlike PlayerData's list setters.
    /// </summary>
    private List<CaseInventoryData> inventories = new List<CaseInventoryData>();

    public String Id {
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

    public List<CaseInventoryData> Inventories
    {
        get
        {
            return inventories;
        }
        set
        {
            inventories = value;
        }
    }
}
