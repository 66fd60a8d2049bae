/// <summary>
/// Immutable record of one shooting-range shot: the line shot at and the coins won.
/// ProfileManager.OnShoot treats positive coins as a hit.
/// </summary>
public class ShootingRangeShootEvent
{
    private LineType line;
    private int winCoins;

    public ShootingRangeShootEvent(LineType line, int winCoins)
    {
        this.line = line;
        this.winCoins = winCoins;
    }

    public LineType Line
    {
        get
        {
            return line;
        }
    }

    public int WinCoins
    {
        get
        {
            return winCoins;
        }
    }

    public enum LineType
    {
        Hard,
        Middle,
        Easy
    }
}
