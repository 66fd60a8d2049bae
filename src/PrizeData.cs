/*
 * A prize entry with a type string, a count and a weight, each number held in a SafeInt. The Is
 * methods test the type against fixed names.
 */
using System;

public class PrizeData
{
    /// <summary>
    /// A value outside the six names matches no Is method.
    /// </summary>
    private String type;
    private SafeInt count = new SafeInt();
    private SafeInt weight = new SafeInt();

    public int Count
    {
        get
        {
            return count.Value;
        }
        set
        {
            count.Value = value;
        }
    }

    public String Type
    {
        get
        {
            return type;
        }
        set
        {
            type = value;
        }
    }

    public int Weight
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

    public bool IsCoins()
    {
        // Comparisons are exact and case-sensitive, and a null type makes every Is method return
        // false.
        return "COINS_PACK".Equals(type);
    }

    public bool IsBullets()
    {
        return "BULLETS_PACK".Equals(type);
    }

    public bool IsArmyCase()
    {
        return "ARMY_CASE".Equals(type);
    }

    public bool IsRebelCase()
    {
        return "REBEL_CASE".Equals(type);
    }

    public bool IsProCase()
    {
        return "PRO_CASE".Equals(type);
    }

    public bool IsMercenaryCase()
    {
        return "MERCENARY_CASE".Equals(type);
    }
}
