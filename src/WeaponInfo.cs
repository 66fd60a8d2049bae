/*
 * Inspector-editable weapon description that converts to and from a Photon Hashtable for network
 * sync, using the short keys N, I, CLM and CL.
 */
using ExitGames.Client.Photon;
using UnityEngine;

[System.Serializable]
public class WeaponInfo
{
    public int weaponNO;
    public string name;

    [HideInInspector]
    public int cartrigeLeftMagazine;

    [HideInInspector]
    public int cartrigeLeftOverall;

    [HideInInspector]
    public int weaponID = -1;

    public WeaponInfo()
    {
    }

    public Hashtable GetHashedInfo()
    {
        Hashtable hashtable = new Hashtable();

        hashtable.Add("N", weaponNO);
        hashtable.Add("I", weaponID);
        hashtable.Add("CLM", cartrigeLeftMagazine);
        hashtable.Add("CL", cartrigeLeftOverall);

        return hashtable;
    }

    public static WeaponInfo GetUnhashedInfo(Hashtable hashtable)
    {
        WeaponInfo weaponInfo = new WeaponInfo();

        // Each key must be present and hold an int, or the cast fails, so these keys must stay in
        // step with GetHashedInfo.
        weaponInfo.weaponNO = (int)hashtable["N"];
        weaponInfo.weaponID = (int)hashtable["I"];
        weaponInfo.cartrigeLeftMagazine = (int)hashtable["CLM"];
        weaponInfo.cartrigeLeftOverall = (int)hashtable["CL"];

        return weaponInfo;
    }
}
