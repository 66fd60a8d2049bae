/*
 * Holds a country code, a list of provider strings and a list of integer impressions.
 */
using System.Collections.Generic;

public class ForceAdsMediationData
{

    public string CountryCode { get; set; }

    public IList<string> Providers { get; set; }

    public IList<int> Impressions { get; set; }

}
