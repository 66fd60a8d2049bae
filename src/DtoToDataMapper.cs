/*
 * Converts a UserDto into UserData in one pass, turning id references into shared object
 * references. Catalog inventories are converted first and kept in a field list. Cases then resolve
 * their inventory ids against that list, and the player resolves owned case ids and inventory ids
 * against both lists. Prizes and game configs are copied field by field. References that cannot be
 * resolved are dropped rather than failing, and because the lookup lists live in fields, the order
 * of steps inside ToData() matters.
 */
using System.Collections.Generic;
using Obtatix;

public class DtoToDataMapper
{
    private const string TAG = "DtoToDataMapper";
    private UserDto dto;

    private PlayerData playerData;
    /// <summary>
    /// Lookup lists filled by ToData(); FindInventory and FindCase search them, so they must be
    /// populated before cases and the player are mapped.
    /// </summary>
    private List<InventoryData> inventories = new List<InventoryData>();
    private List<CaseData> cases = new List<CaseData>();

    public DtoToDataMapper(UserDto dto)
    {
        this.dto = dto;
    }

    public UserData ToData()
    {
        Log.Info(TAG, "Converto Dto to Data");
        var userData = new UserData();
        foreach (InventoryDto x in dto.inventories)
        {
            // Entries with a null id are skipped, which keeps every Id in the lookup lists
            // non-null so the Equals calls in FindInventory and FindCase cannot throw on a
            // candidate.
            if (x.id == null)
            {
                Log.Error(TAG, "Inventory id is null");
                continue;
            }

            inventories.Add(ToData(x));
            Log.Info(TAG, "Inventory " + x.code + " converted");
        }

        // Cases come after inventories because ToData(CaseDto) resolves its inventory ids through
        // the list filled above.
        foreach (CaseDto x in dto.cases)
        {
            if (x.id == null)
            {
                Log.Error(TAG, "Case id is null");
                continue;
            }

            cases.Add(ToData(x));
            Log.Info(TAG, "Case " + x.code + " converted");
        }

        // The player is mapped last, since it needs both the case list and the inventory list.
        playerData = ToData(dto.player);
        userData.Cases = cases;
        userData.PlayerData = playerData;
        Log.Info(TAG, "Converting dto prizes to data, count:=" + dto.prizes.Length);
        foreach (PrizeDto prizeDto in dto.prizes)
        {
            PrizeData prizeData = ToData(prizeDto);
            Log.Info(TAG, "Converting prize " + prizeDto.type + " success");
            userData.Prizes.Add(prizeData);
        }
        
        Log.Info(TAG, "Converting dto game configs to data, count:=" + dto.gameConfigs.Length);
        foreach (GameConfigDto gameConfigDto in dto.gameConfigs)
        {
            userData.GameConfigs.Add(ToData(gameConfigDto));
        }

        return userData;
    }

    private GameConfig ToData(GameConfigDto dto)
    {
        GameConfig gameConfig = new GameConfig();
        gameConfig.Key = dto.key;
        gameConfig.StringValue = dto.stringValue;
        gameConfig.NumberValue = dto.numberValue;
        gameConfig.BooleanValue = dto.booleanValue;
        
        return gameConfig;
    }

    private PrizeData ToData(PrizeDto dto)
    {
        PrizeData data = new PrizeData();
        data.Count = dto.count;
        data.Weight = dto.weight;
        data.Type = dto.type;

        return data;
    }

    public PlayerData ToData(PlayerDto playerDto)
    {
        PlayerData data = new PlayerData();
        data.Name = playerDto.name;
        // The name falls back to the default when it is null, blank, the placeholder, or contains
        // "@gmail"; for example, "  Player Name " trims to the placeholder and is replaced.
        if (data.Name == null || data.Name.Trim().Equals(string.Empty) || data.Name.Trim().Equals("Player Name") || data.Name.Trim().Contains("@gmail"))
        {
            data.Name = Utilities.GetDefaultUsername();
        }

        data.Coins = playerDto.coins;
        data.GameServicesConnected = playerDto.gameServicesConnected;
        data.Points = playerDto.points;
        data.ShootingRangeBullets = playerDto.shootingRangeBullets;
        data.Rank = playerDto.rank;

        // Each owned case id becomes a reference to the shared CaseData from the lookup list, so a
        // repeated id adds the same object twice; an unknown id is logged and dropped.
        foreach (string x in playerDto.cases)
        {
            CaseData caseData = FindCase(x);
            if (caseData == null)
            {
                Log.Info(TAG, "Case " + x + " not found");
                continue;
            }

            data.PlayerCases.Add(caseData);
        }

        foreach (PlayerInventoryDto x in playerDto.inventories)
        {
            PlayerInventoryData inventoryData = new PlayerInventoryData();
            inventoryData.Selected = x.selected;
            inventoryData.Inventory = FindInventory(x.inventoryId);
            // Unresolved inventory ids are dropped without a log entry.
            if (inventoryData.Inventory == null)
            {
                continue;
            }

            data.Inventories.Add(inventoryData);
        }

        return data;
    }

    public CaseData ToData(CaseDto caseDto)
    {
        CaseData data = new CaseData();
        data.Id = caseDto.id;
        data.Code = caseDto.code;
        data.NumberCode = caseDto.numberCode;
        data.Name = caseDto.name;
        data.Cost = caseDto.cost;
        data.SaleCost = caseDto.saleCost;
        foreach (CaseInventoryDto x in caseDto.inventories)
        {
            CaseInventoryData caseInventoryData = new CaseInventoryData();
            caseInventoryData.Weight = x.weight;
            caseInventoryData.Inventory = FindInventory(x.inventory);
            // A case entry naming an inventory that is not in the lookup list is left out of the
            // case.
            if (caseInventoryData.Inventory == null)
            {
                continue;
            }

            data.Inventories.Add(caseInventoryData);
        }

        return data;
    }

    public InventoryData ToData(InventoryDto dto)
    {
        InventoryData data = new InventoryData();
        data.Id = dto.id;
        data.Code = dto.code;
        data.Name = dto.name;
        data.NumberCode = dto.numberCode;
        data.SaleCost = dto.saleCost;
        data.Cost = dto.cost;

        return data;
    }

    private InventoryData FindInventory(string inventoryId)
    {
        // This is a linear search. With duplicate ids the first converted entry wins, and an
        // unknown id yields null.
        return inventories.Find((InventoryData candidate) => { return candidate.Id.Equals(inventoryId); });
    }

    private CaseData FindCase(string caseId)
    {
        return cases.Find((CaseData candidate) => { return candidate.Id.Equals(caseId); });
    }
}
