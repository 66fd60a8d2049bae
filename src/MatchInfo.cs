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

    /// <summary>
    /// The room properties the master shares; SetInfo reads them back on every client.
    /// </summary>
    public Hashtable GetInfoHashed()
    {
        Hashtable info = new Hashtable();
        info.Add("CT", CT);
        info.Add("TR", TR);
        info.Add("cCT", curCT);
        info.Add("cTR", curTR);
        info.Add("RS", (int)roundState);
        info.Add("TRS", timeRoundStarted);
        info.Add("LT", leftTime);
        info.Add("PCT", roundPointsCT);
        info.Add("PTR", roundPointsTR);
        info.Add("ARM", addDataARM);
        info.Add("FD", flagData);
        return info;
    }

    public void SetInfo(Hashtable info)
    {
        CT = (int)info["CT"];
        TR = (int)info["TR"];
        curCT = (int)info["cCT"];
        curTR = (int)info["cTR"];
        roundState = (GameController.RoundState)(int)info["RS"];
        timeRoundStarted = (double)info["TRS"];
        leftTime = (float)info["LT"];
        roundPointsCT = (int)info["PCT"];
        roundPointsTR = (int)info["PTR"];
        addDataARM = (Hashtable)info["ARM"];
        flagData = (Hashtable)info["FD"];
    }
}
