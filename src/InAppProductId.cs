/*
 * Defines the fixed set of in-app product ids as static instances. The private constructor means
 * only the listed ones exist, so they can be compared by reference. Each id carries its own code,
 * which ToString also returns, the store code used with the purchasing system, and a ProductType
 * category. ALL lists every id, and CONSUME_PRODUCTS lists all of them except NO_ADS.
 */
using System;
public class InAppProductId
{
    private string code;
    private string storeCode;
    private ProductType type;

    private InAppProductId(string code, string storeCode, ProductType type)
    {
        this.code = code;
        this.storeCode = storeCode;
        this.type = type;
    }

    public static readonly InAppProductId NO_ADS = new InAppProductId("NO_ADS", "no_ads", ProductType.NO_ADS);
    public static readonly InAppProductId COINS_PACK1 = new InAppProductId("COINS_PACK1", "coins_pack1", ProductType.COINS_PACK);
    public static readonly InAppProductId COINS_PACK2 = new InAppProductId("COINS_PACK2", "coins_pack2", ProductType.COINS_PACK);
    public static readonly InAppProductId COINS_PACK3 = new InAppProductId("COINS_PACK3", "coins_pack3", ProductType.COINS_PACK);
    /// <summary>
    /// The codes use singular "BULLET" while the field name is plural, so
    /// ValueByCode("BULLET_PACK1") finds this id but "BULLETS_PACK1" does not.
    /// </summary>
    public static readonly InAppProductId BULLETS_PACK1 = new InAppProductId("BULLET_PACK1", "bullet_pack1", ProductType.BULLET_PACK);
    public static readonly InAppProductId BULLETS_PACK2 = new InAppProductId("BULLET_PACK2", "bullet_pack2", ProductType.BULLET_PACK);
    public static readonly InAppProductId BULLETS_PACK3 = new InAppProductId("BULLET_PACK3", "bullet_pack3", ProductType.BULLET_PACK);
    /// <summary>
    /// Static initializers run in textual order, so these arrays must stay below the fields they
    /// list; otherwise they would hold nulls.
    /// </summary>
    public static readonly InAppProductId[] ALL = { NO_ADS, COINS_PACK1, COINS_PACK2, COINS_PACK3, BULLETS_PACK1, BULLETS_PACK2, BULLETS_PACK3 };
    public static readonly InAppProductId[] CONSUME_PRODUCTS = { COINS_PACK1, COINS_PACK2, COINS_PACK3, BULLETS_PACK1, BULLETS_PACK2, BULLETS_PACK3 };
    public enum ProductType
    {
        NO_ADS, MASK, BULLET_PACK, COINS_PACK
    }

    /// <summary>
    /// Searches ALL linearly by Code with case-sensitive matching and returns null when nothing
    /// matches. For example, "COINS_PACK2" finds COINS_PACK2, but its store code "coins_pack2"
    /// returns null.
    /// </summary>
    public static InAppProductId ValueByCode(string code)
    {
        foreach (var value in ALL)
        {
            if (value.Code.Equals(code))
            {
                return value;
            }
        }
        return null;
    }

    public String Code
    {
        get { return code; }
    }

    public String StoreCode
    {
        get { return storeCode; }
    }

    public ProductType Type
    {
        get { return type; }
    }

    override public String ToString()
    {
        return code;
    }

    public bool IsBulletPack()
    {
        return type == ProductType.BULLET_PACK;
    }

    public bool IsCoinsPack()
    {
        return type == ProductType.COINS_PACK;
    }
}
