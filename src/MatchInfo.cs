using ExitGames.Client.Photon;

/// <summary>
/// The state of the match as every client sees it: team sizes, round, time and points.
/// </summary>
public class MatchInfo
{
    public int CT;
    public int TR;
    public int curCT;
    public int curTR;
    public GameController.RoundState roundState;
    public double timeRoundStarted;
    public float leftTime;
    public int roundPointsCT;
    public int roundPointsTR;
    public Hashtable addDataARM = new Hashtable();
    public Hashtable flagData = new Hashtable();
}
