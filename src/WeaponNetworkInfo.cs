/*
 * Per-weapon network payload: a hashtable of weapon fields plus a list of extra values.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class WeaponNetworkInfo
{
    public Hashtable weaponData = new Hashtable();
    public List<object> objList = new List<object>();
}
