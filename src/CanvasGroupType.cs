/// <summary>
/// The canvas layers of the play menu; each UI_CanvasGroup belongs to one.
/// </summary>
public enum CanvasGroupType
{
    Window,
    Dialog,
    ChatLog,
    FriendsWait,
    MatchLog,
    RespawnMenu,
    TeamSelectMenu,
    WeaponSelectMenu,
    PlayerStats,
    PauseMenu,
    Hints
}
