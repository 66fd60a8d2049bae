/// <summary>
/// Empty marker published after GameConfigService rebuilds its config dictionary.
/// </summary>
public class GameConfigReadyEvent
{

}
