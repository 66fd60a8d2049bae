using System.Collections.Generic;

/// <summary>
/// The arms race and the sniper duel: which weapon a player holds after a number of kills.
/// </summary>
public class ControllerPlayerMatchInfo : Singleton<ControllerPlayerMatchInfo>
{
    public class ARMWeaponInfo
    {
        public int weaponNO;
        public float progress;
    }

    public int killsPerWeapon = 2;
    public List<int> weaponChain = new List<int>();
    /// <summary>
    /// The sniper duel's chain: the sniper rifle alone.
    /// </summary>
    public List<int> sniperDuelChain = new List<int>();

    /// <summary>
    /// The chain of the match's type.
    /// </summary>
    public List<int> Chain
    {
        get { return GameController.instance.matchType == MatchType.SniperDuel ? sniperDuelChain : weaponChain; }
    }

    /// <summary>
    /// The weapon after that many kills and the progress towards the next; null past the chain.
    /// </summary>
    public ARMWeaponInfo GetWeaponByKills(int kills, PlayerSide side)
    {
        int index = kills / killsPerWeapon;
        if (index >= Chain.Count) {
            return null;
        }
        ARMWeaponInfo info = new ARMWeaponInfo();
        info.weaponNO = Chain[index];
        info.progress = (kills % killsPerWeapon) / (float)killsPerWeapon;
        return info;
    }
}
