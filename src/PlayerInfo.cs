/// <summary>
/// One player of the match.
/// </summary>
public class PlayerInfo
{
}
