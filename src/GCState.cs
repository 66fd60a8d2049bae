/// <summary>
/// The state of the GameController: in the match's game or in its menus.
/// </summary>
public enum GCState
{
    Menu,
    GameMode
}
