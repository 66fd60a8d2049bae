/*
 * Wire formats for the Obtatix backend, serialized with Unity's JsonUtility, which reads and
 * writes public fields by name, so renaming a field changes its JSON key. UserDto is the shape
 * read from get and syncnget responses, and SyncDto is the body posted by sync and syncnget.
 * PlayerDto is the player part of both, and ObtatixErrorResponse is the body of an HTTP 500
 * failure.
 */
using System;

namespace Obtatix
{

    [Serializable]
    public class CaseDto
    {
        public String id;
        public String name;
        public String code;
        public int cost;
        public int numberCode;
        public int saleCost;
        /// <summary>
        /// Array fields start empty, so an instance built in C# can be looped over without a null
        /// check.
        /// </summary>
        public CaseInventoryDto[] inventories = new CaseInventoryDto[0];
    }

    [Serializable]
    public class CaseInventoryDto
    {
        /// <summary>
        /// Refers to the inventory as a string rather than an InventoryDto.
        /// </summary>
        public String inventory;
        public long weight;
    }

    [Serializable]
    public class GameConfigDto
    {
        public String key;
        public String stringValue;
        public float numberValue;
        public bool booleanValue;

        /// <summary>
        /// Formats all three slots for logging, whichever one the key actually uses.
        /// </summary>
        public override string ToString()
        {
            return key + "={stringValue:" + stringValue  + "; numberValue:" + numberValue + ";booleanValue:" + booleanValue  + "}";
        }
    }
}

/// <summary>
/// Lives outside the Obtatix namespace but is still serialized by JsonUtility in the same way.
/// </summary>
[Serializable]
public class InventoryDto
{
    public String id;
    public String name;
    public String code;
    public int numberCode;
    public int saleCost;
    public int cost;
}

namespace Obtatix
{
    [Serializable]
    public class MatchStatisticsDto
    {
        public int bulletsFired;
        public int rearmsCount;
        public int avgSpeed;
        public int kills;
        public int deaths;
    }

    [Serializable]
    public class PlayerDto
    {
        public String name;
        public String email;
        public int coins;
        public int points;
        public int rank;
        public bool gameServicesConnected;
        public int shootingRangeBullets;
        /// <summary>
        /// DataToDtoMapper fills cases with CaseData ids and inventories with id/selected pairs.
        /// </summary>
        public String[] cases = new String[0];
        public PlayerInventoryDto[] inventories = new PlayerInventoryDto[0];
    }
}

[Serializable]
public class PlayerInventoryDto
{
    public String inventoryId;
    public bool selected;
}

namespace Obtatix
{
    [Serializable]
    public class PrizeDto
    {
        public String type;
        public int count;
        public int weight;
    }

    [Serializable]
    public class ShootStatisticsDto
    {
        public long shootCount;
        public long winCoins;
        public long hitCount;
    }
    
    [Serializable]
    public class StatisticsDto
    {
        /// <summary>
        /// Each difficulty line has its own counters, created up front so that a new StatisticsDto
        /// carries all three.
        /// </summary>
        public ShootStatisticsDto shootHardLine = new ShootStatisticsDto();
        public ShootStatisticsDto shootMiddleLine = new ShootStatisticsDto();
        public ShootStatisticsDto shootEasyLine = new ShootStatisticsDto();
        public MatchStatisticsDto[] matchStatistics = new MatchStatisticsDto[0];
    }

    [Serializable]
    public class SyncDto
    {
        public PlayerDto player;
        public StatisticsDto statistics;
    }

    [Serializable]
    public class UserDto
    {
        public PlayerDto player;
        public GameConfigDto[] gameConfigs = new GameConfigDto[0];
        public InventoryDto[] inventories = new InventoryDto[0];
        public CaseDto[] cases = new CaseDto[0];
        public PrizeDto[] prizes = new PrizeDto[0];
    }    

    [Serializable]
    public class ObtatixErrorResponse
    {
        public String errorMessage;
        /// <summary>
        /// ObtatixException reads this code: 10002 means token not found, and 20000 to 20998 means
        /// a ban.
        /// </summary>
        public int errorCode;
        public String errorId;
    }
}
