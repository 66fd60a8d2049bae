/// <summary>
/// Team deathmatch, flag capture, arms race and sniper duel.
/// </summary>
public enum MatchType
{
    TDM,
    Flag,
    ARM,
    SniperDuel
}
