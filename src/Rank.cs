using UnityEngine;

/// <summary>
/// A player rank: its number, its name, its icon and the profile points it needs.
/// </summary>
[System.Serializable]
public class Rank
{
    public int rankNo;
    public string nameRank;
    public GameObject icon;
    public int points;

    /// <summary>
    /// Puts a copy of the rank's icon under the placeholder and returns it; the caller destroys it.
    /// </summary>
    public static GameObject GetRankIconAttached(GameObject placeholder, Rank rank)
    {
        if (rank == null || rank.icon == null) {
            return null;
        }
        GameObject icon = Object.Instantiate(rank.icon, placeholder.transform);
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localRotation = Quaternion.identity;
        icon.transform.localScale = Vector3.one;
        return icon;
    }
}
