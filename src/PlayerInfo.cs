/// <summary>
/// One player of the match: who, which team, and the score.
/// </summary>
public class PlayerInfo
{
    public int playerID;
    public string name;
    public PlayerSide side;
    public PlayerSide sidePrefered;
    public int rank;
    public int hp = 100;
    public int points;
    public int kills;
    public int deaths;
    public bool isOnline = true;
    public bool isPlaying;
    public int placeOnLiderboard;

    public static int GetSideNo(PlayerSide side)
    {
        return side == PlayerSide.CT ? 0 : 1;
    }
}
