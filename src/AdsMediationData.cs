/*
 * Holds a country code with a list of strings named orders. Both are plain get/set fields with no
 * checks, so either may be null.
 */
using System.Collections.Generic;

public class AdsMediationData
{
    private string countryCode;
    private IList<string> orders;

    public string CountryCode
    {
        get
        {
            return countryCode;
        }
        set
        {
            countryCode = value;
        }
    }

    public IList<string> Orders
    {
        get
        {
            return orders;
        }
        set
        {
            orders = value;
        }
    }
}
