using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's name as the match shows it, the ranks, and the rank each weapon needs.
/// </summary>
public class ManagerProfile : MonoBehaviour
{
    [System.Serializable]
    public class WeaponRankInfo
    {
        public WeaponData.Name weapon;
        public int rankRequired;
        public bool isOpen;
    }

    public static ManagerProfile instance;

    public new string name;
    public List<Rank> ranks = new List<Rank>();
    public List<WeaponRankInfo> weaponRanks = new List<WeaponRankInfo>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        EventPublisher.Register(this);
    }

    [EventListener]
    public void OnProfileReady(ProfileManagerReadyEvent e)
    {
        name = Singleton<ProfileManager>.Instance.GetUsername();
    }

    public Rank GetRankByNo(int rankNo)
    {
        return ranks.Find(r => r.rankNo == rankNo);
    }

    /// <summary>
    /// A weapon is open once the player's rank reaches the one it needs.
    /// </summary>
    public WeaponRankInfo GetWeaponRankInfo(WeaponData.Name weapon)
    {
        WeaponRankInfo info = weaponRanks.Find(w => w.weapon == weapon) ?? new WeaponRankInfo { weapon = weapon };
        PlayerData player = Singleton<ProfileManager>.Instance.PlayerData;
        info.isOpen = player != null && player.Rank >= info.rankRequired;
        return info;
    }

    public void OnFlagCaptured()
    {
        Singleton<ProfileManager>.Instance.AddPoints(5);
    }
}
