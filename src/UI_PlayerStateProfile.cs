/// <summary>
/// The window with the player's profile state.
/// </summary>
public class UI_PlayerStateProfile : UI_Window
{
}
