/*
 * Everything loaded for a user: the player's data, cases, prizes and game configs. DataLoadService
 * builds it with DtoToDataMapper and publishes it in a DataLoadedEvent.
 */
using System.Collections.Generic;

public class UserData
{
    /// <summary>
    /// Null until set, while the lists start empty.
    /// </summary>
    private PlayerData playerData;
    private List<CaseData> cases = new List<CaseData>();
    private List<PrizeData> prizes = new List<PrizeData>();
    private List<GameConfig> gameConfigs = new List<GameConfig>();

    public List<CaseData> Cases
    {
        get
        {
            return cases;
        }
        // Unlike PlayerData's list setters, these accept null.
        set
        {
            this.cases = value;
        }
    }

    public PlayerData PlayerData
    {
        get
        {
            return playerData;
        }
        set
        {
            this.playerData = value;
        }
    }

    public List<PrizeData> Prizes
    {
        get
        {
            return prizes;
        }
        set
        {
            this.prizes = value;
        }
    }

    public List<GameConfig> GameConfigs
    {
        get
        {
            return gameConfigs;
        }
        set
        {
            this.gameConfigs = value;
        }
    }

}
