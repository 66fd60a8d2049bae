/*
 * Owns the player's live profile during play and persists it after changes. On DataLoadedEvent it
 * takes the player, case catalog and prizes from UserData, keeps the session token and publishes
 * ProfileManagerReadyEvent. On GameConfigReadyEvent it decides whether a prize round is available.
 * Purchase, sale, case-opening, currency, rank and selection methods change PlayerData in place
 * and then call SavePlayerAsync, which packs the player and the statistics into a SyncDto for
 * PlayerDataIO. Statistics from OnShoot are written only with the next save.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Obtatix;

public class ProfileManager : Singleton<ProfileManager>
{
    private const string TAG = "ProfileManager";

    private PlayerData playerData;
    private List<CaseData> cases;
    private List<PrizeData> prizes;
    /// <summary>
    /// Key under which PrizeShown stores the Unix time, in seconds, at which the last prize round
    /// ran out.
    /// </summary>
    private static string LAST_PRIZE_TIME_KEY = "LAST_PRIZE_TIME";

    private PlayerDataIO playerDataIO;
    private Dialog profileLoadDialog;

    /// <summary>
    /// Accumulates shooting and match statistics in memory. Every save sends this same object, so
    /// each save carries whatever it holds at that moment.
    /// </summary>
    private StatisticsDto statisticsDto = new StatisticsDto();
 
    // Use this for initialization
    void Start()
    {
        // PlayerDataIO is fetched here, so any save requires Start to have run first.
        playerDataIO = Singleton<PlayerDataIO>.Instance;
        EventPublisher.Register(this);
    }

    [EventListener]
    public void OnDataLoaded(DataLoadedEvent dataLoadedEvent)
    {
        playerData = dataLoadedEvent.UserData.PlayerData;
        cases = dataLoadedEvent.UserData.Cases;
        prizes = dataLoadedEvent.UserData.Prizes;

        // Firing ready here lets listeners use PlayerData; the token is stored first, so a save
        // started by a listener during publish has it.
        print("Prize loaded, count:= " + prizes.Count);
        token = SessionToken.Get();
        EventPublisher.Publish(new ProfileManagerReadyEvent());
    }
    /// <summary>
    /// Set by GameConfigReady: whether the cool-down since the last prize round has passed, and how
    /// many prizes may still be shown in this round.
    /// </summary>
    private bool prizeAvailable;
    private int availablePrizeCount;

    [EventListener]
    public void GameConfigReady(GameConfigReadyEvent gameConfigReadyEvent)
    {
        // Missing keys read as 0, because these getters default to 0.
        int target = Singleton<GameConfigService>.Instance.GetIntConfig("PRIZE_TARGET");
        int interval = Singleton<GameConfigService>.Instance.GetIntConfig("PRIZE_INTERVAL");
        float showTimeIntervalInSec = Singleton<GameConfigService>.Instance.GetFloatConfig("PRIZE_TIME_INTERVAL_IN_SEC");

        double currentTimeInSec = GetCurrentTimeInSec();
        double lastPrizeTimeInSec = SafePlayerPrefs.Get<double>(LAST_PRIZE_TIME_KEY, LAST_PRIZE_TIME_KEY);
        // The comparison is strict. For example, a last time of 1000 and an interval of 3600 need
        // a current time above 4600.
        prizeAvailable = (currentTimeInSec > lastPrizeTimeInSec + showTimeIntervalInSec);
        Log.Info(TAG, "Check " + currentTimeInSec + ">" + lastPrizeTimeInSec + "+" + showTimeIntervalInSec);
        if (prizeAvailable)
        {
            // Unity's int Random.Range excludes its upper bound, so the +1 makes the range
            // inclusive: target 5 and interval 2 give 3 to 7. With both configs missing the call
            // is Range(0, 1), which gives 0, so IsPrizeAvailable stays false.
            availablePrizeCount = UnityEngine.Random.Range(target - interval, target + interval + 1);
            Log.Info(TAG, "Avaialable Prize count " + availablePrizeCount);
        }
    }

    private double GetCurrentTimeInSec()
    {
        // Seconds since the Unix epoch, taken from UTC, so stored times and current times compare
        // on the same scale.
        TimeSpan timeDiff = DateTime.UtcNow - new DateTime(1970, 1, 1);
        return timeDiff.TotalSeconds;
    }

    public void OpenCase(int openedCaseCode, int droppedInventoryCode)
    {
        // Both codes are NumberCode values. The dropped inventory is looked up in the catalog
        // case's contents, not chosen here.
        CaseData caseData = GetPlayerCaseByCode(openedCaseCode);
        if (caseData == null)
        {
            Log.Error(TAG, "Unable to open the case, the user does not have the case");
            return;
        }

        // List.Remove drops only the first matching reference, so a player holding two copies of a
        // case keeps one.
        playerData.PlayerCases.Remove(caseData);
        InventoryData inventoryData = GetInventoryByCode(openedCaseCode, droppedInventoryCode);
        if (inventoryData == null)
        {
            Log.Error(TAG, "inventoryData not found in case " + openedCaseCode);
            return;
        }

        Singleton<StatisticsManager>.Instance.LogEvent("OpenCase", caseData.Code, "OpenInventory " + inventoryData.Code);
            
        AddPlayerInventory(inventoryData);
        SavePlayerAsync();
    }

    private void AddPlayerInventory(InventoryData inventoryData)
    {
        PlayerInventoryData playerInventoryData = new PlayerInventoryData();
        playerInventoryData.Inventory = inventoryData;
        playerInventoryData.Selected = false;
        playerData.Inventories.Add(playerInventoryData);
    }

    private CaseData GetPlayerCaseByCode(int caseCode)
    {
        return playerData.PlayerCases.Find((CaseData t) => { return t.NumberCode == caseCode; });
    }

    private PlayerInventoryData GetPlayerInventoryByCode(int inventoryCode)
    {
        // Returns the first owned entry with the code, whether or not it is selected.
        return playerData.Inventories.Find((PlayerInventoryData candidate) => { return candidate.Inventory.NumberCode == inventoryCode; });
    }

    private InventoryData GetInventoryByCode(int caseCode, int inventoryCode)
    {
        CaseData caseData = GetCaseByCode(caseCode);
        // The drop is searched only within the catalog case, so an inventory that belongs to
        // another case is not found.
        CaseInventoryData caseInventoryData = caseData.Inventories.Find((CaseInventoryData candidate) => { return candidate.Inventory.NumberCode == inventoryCode; });

        return caseInventoryData == null ? null : caseInventoryData.Inventory;
    }

    private CaseData GetCaseByCode(int caseCode)
    {
        foreach (CaseData caseData in cases)
        {
            if (caseData.NumberCode == caseCode)
            {
                return caseData;
            }
        }

        return null;
    }

    public bool CanBuyCase(int caseCode)
    {
        var caseOrNull = GetCaseByCode(caseCode);
        if (caseOrNull == null)
        {
            Log.Error(TAG, "Case with code " + caseCode + " not found");
            return false;
        }

        // Equal coins are enough: 100 coins buy a case costing 100.
        return playerData.Coins >= caseOrNull.Cost;
    }

    public bool CanBuyInventory(int inventoryCode)
    {
        var inventoryOrNull = GetInventoryByCode(inventoryCode);
        if (inventoryOrNull == null)
        {
            Log.Error(TAG, "Inventory with code " + inventoryCode + " not found");
            return false;
        }

        return playerData.Coins >= inventoryOrNull.Cost;
    }

    /// <summary>
    /// Searches the contents of every catalog case and returns the entry from the first case that
    /// has the code. An inventory that sits in no case cannot be found.
    /// </summary>
    private InventoryData GetInventoryByCode(int inventoryCode)
    {
        foreach (CaseData caseData in cases)
        {
            CaseInventoryData caseInventoryData = caseData.Inventories.Find((CaseInventoryData inventory) => { return inventory.Inventory.NumberCode == inventoryCode; });
            if (caseInventoryData != null)
            {
                return caseInventoryData.Inventory;
            }
        }

        return null;
    }

    public void Buy(int code)
    {
        // Case codes are checked first, so a code shared by a case and an inventory is always
        // treated as a case.
        if (GetCaseByCode(code) != null)
        {
            BuyCase(code);
        }
        else
        {
            BuyInventory(code);
        }
    }
    
    public void BuyCase(int caseCode)
    {
        if (!CanBuyCase(caseCode))
        {
            Log.Error(TAG, "Can't buy case, not enough money");
            return;
        }

        var caseOrNull = GetCaseByCode(caseCode);

        // The catalog CaseData object itself is added, so it is shared with the catalog list and
        // with any other owned copies.
        playerData.PlayerCases.Add(caseOrNull);
        playerData.Coins -= caseOrNull.Cost;

        SavePlayerAsync();
    }

    public void BuyInventory(int inventoryCode)
    {
        if (!CanBuyInventory(inventoryCode))
        {
            Log.Error(TAG, "Can't buy inventory, not enough money");
            return;
        }

        PlayerInventoryData playerInventoryData = new PlayerInventoryData();
        var inventoryOrNull = GetInventoryByCode(inventoryCode);
        playerInventoryData.Inventory = GetInventoryByCode(inventoryCode);
        playerInventoryData.Selected = false;

        playerData.Inventories.Add(playerInventoryData);
        // CanBuyInventory has just checked that Coins covers Cost, so Coins does not drop below
        // zero here.
        playerData.Coins -= inventoryOrNull.Cost;

        SavePlayerAsync();
    }

    public void AddCase(int caseCode)
    {
        CaseData caseOrNull = GetCaseByCode(caseCode);
        if (caseOrNull == null)
        {
            Log.Error(TAG, "Case with code " + caseCode + " not found");
            return;
        }
   
        playerData.PlayerCases.Add(caseOrNull);

        SavePlayerAsync();
    }

    public void SaleCase(int caseCode)
    {
        CaseData caseOrNull = GetPlayerCaseByCode(caseCode);
        if (caseOrNull == null)
        {
            Log.Error(TAG, "Unable to sale the case, the user does not have the case");
            return;
        }

        playerData.PlayerCases.Remove(caseOrNull);
        // A sale pays SaleCost, not Cost.
        playerData.Coins += caseOrNull.SaleCost;

        SavePlayerAsync();
    }

    public void SaleInventory(int inventoryCode)
    {
        Log.Info(TAG, "Sale inventory " + inventoryCode);
        PlayerInventoryData inventoryOrNull = GetPlayerInventoryByCode(inventoryCode);
        if (inventoryOrNull == null)
        {
            Log.Error(TAG, "Unable to sale the inventory, the user does not have the inventory");
            return;
        }

        playerData.Inventories.Remove(inventoryOrNull);
        playerData.Coins += inventoryOrNull.Inventory.SaleCost;

        SavePlayerAsync();
    }

    public void AddPoints(int points)
    {
        playerData.Points += points;
        
        SavePlayerAsync();
    }

    public void AddCoins(int coins)
    {
        playerData.Coins += coins;

        SavePlayerAsync();
    }

    public void AddBullets(int bullets)
    {
        playerData.ShootingRangeBullets += bullets;

        SavePlayerAsync();
    }

    public void Shoot()
    {
        // This method never takes bullets below zero; at zero the shot is refused and nothing is
        // saved.
        if(playerData.ShootingRangeBullets <= 0)
        {
            Log.Error(TAG, "Can't Shoot, bullet zero");
            return;
        }

        playerData.ShootingRangeBullets--;

        SavePlayerAsync();
    }

    public void ChangeName(string name)
    {
        playerData.Name = name;

        SavePlayerAsync();
    }
        
    public PlayerData PlayerData
    {
        get
        {
            return playerData;
        }
    }

    public void AddPack(InAppProductId productId)
    {
        if (productId.IsCoinsPack() || productId.IsBulletPack())
        {
            // The product code is also the config key for the pack size. A missing key reads as 0
            // and, like a negative value, falls back to 500.
            int count = Singleton<GameConfigService>.Instance.GetIntConfig(productId.Code);
            if(count <= 0)
            {
                Log.Error(TAG, "AddPack error, data " + count);
                count = 500;
            }

            if(productId.IsBulletPack())
            {
                AddBullets(count);
            }
            else
            {
                AddCoins(count);
            }
        }
        else
        {
            Log.Error(TAG, "AddPack with incorrect productId " + productId.Code);
        }
    }

    public void SelectInventory(int inventoryCode)
    {
        // Every owned copy with the code is marked selected. Other entries keep their current
        // state, so several inventories can be selected at once.
        playerData.Inventories.ForEach((PlayerInventoryData data) =>
        {
            if (data.Inventory.NumberCode == inventoryCode)
            {
                data.Selected = true;
            }
        });

        SavePlayerAsync();
    }

    public void UnSelectInventory(int inventoryCode)
    {
        playerData.Inventories.ForEach((PlayerInventoryData data) =>
        {
            if (data.Inventory.NumberCode == inventoryCode)
            {
                data.Selected = false;
            }
        });
        SavePlayerAsync();
    }

    public List<CaseData> GetAllCases()
    {
        return cases;
    }

    public void NewRankOpened(int rankNo)
    {
        playerData.Rank = rankNo;
        SavePlayerAsync();
    }

    public void SetPointsAndRank(int points, int rank)
    {
        // An increase of more than 40000 in one call is refused and logged: at 10000 points, 50001
        // is rejected and 50000 is accepted. Decreases always pass.
        if(points - playerData.Points > 40000)
        {
            Singleton<StatisticsManager>.Instance.LogEvent("Incorrect points", (points - playerData.Points) + "", null);
            return;
        }

        playerData.Points = points;
        playerData.Rank = rank;
        SavePlayerAsync();
    }

    public void GameServicesSignIn()
    {
        GameServiceConnected();
    }

    public void GameServiceConnected()
    {
        playerData.GameServicesConnected = true;
        SavePlayerAsync();
    }

    /// <summary>
    /// The save password is the token captured in OnDataLoaded, not the token current at save time.
    /// ReadPlayerData decrypts with the current token, so the two must match for a later read to
    /// succeed.
    /// </summary>
    private SyncDto SavePlayerAsync()
    {
        Log.Info(TAG, "SavePlayerAsync");
        SyncDto dto = new SyncDto();
        dto.player = DataToDtoMapper.Map(playerData);
        dto.statistics = statisticsDto;

        playerDataIO.WriteAsync(dto, token);
        return dto;
    }

    public List<PrizeData> GetPrizes()
    {
        print("Prize count " + prizes.Count);
        return prizes;
    }

    public bool IsPrizeAvailable()
    {
        return prizeAvailable && availablePrizeCount > 0;
    }

    public void PrizeShown()
    {
        // Once the count reaches 0, the current time is stored, which starts the cool-down that
        // GameConfigReady checks next time.
        availablePrizeCount--;
        if(availablePrizeCount <= 0)
        {
            SafePlayerPrefs.Set(LAST_PRIZE_TIME_KEY, GetCurrentTimeInSec(), LAST_PRIZE_TIME_KEY);
        }
    }

    public void SetUsername(string username)
    {
        Log.Info(TAG, "Username updated to " + username);
        // Only null or empty names become the default name; whitespace-only and placeholder names
        // are kept here.
        if (username == null || username.Length == 0)
        {
            username = Utilities.GetDefaultUsername();
        }

        // Before data is loaded, nothing is set or saved.
        if (playerData == null)
        {
            Log.Error(TAG, "Fatal, playerData not initialized");
            return;
        }

        playerData.Name = username;
        SavePlayerAsync();
    }

    public string GetUsername()
    {
        if (playerData == null)
        {
            Log.Error(TAG, "Fatal, playerData not initialized");
            return null;
        }

        Log.Info(TAG, "GetUsername() " + playerData.Name);
        return playerData.Name;
    }

    /// <summary>
    /// Session token taken at data load and used as the save password; it is null until
    /// OnDataLoaded runs.
    /// </summary>
    string token;
    [EventListener]
    public void OnShoot(ShootingRangeShootEvent shootEvent)
    {
        ShootStatisticsDto shootStatisticsDto;
        switch (shootEvent.Line)
        {
            case ShootingRangeShootEvent.LineType.Hard:
                shootStatisticsDto = statisticsDto.shootHardLine;
                break;
            case ShootingRangeShootEvent.LineType.Middle:
                shootStatisticsDto = statisticsDto.shootMiddleLine;
                break;
            case ShootingRangeShootEvent.LineType.Easy:
                shootStatisticsDto = statisticsDto.shootEasyLine;
                break;
            // Any other line value throws before the statistics are touched.
            default: throw new Exception("Unsupported line type");
        }

        // These counts are kept only in memory here and reach the file with the next
        // SavePlayerAsync.
        shootStatisticsDto.winCoins += shootEvent.WinCoins;
        shootStatisticsDto.shootCount++;
        // A shot counts as a hit only when it won coins.
        if (shootEvent.WinCoins > 0)
        {
            shootStatisticsDto.hitCount++;
        }

        Log.Info(TAG, "Shoot statisitcs saved successfylly!");
    }

    public SyncDto AddMatchStatistics(int bulletsFired, int rearmsCount, int avgSpeed, int kills, int deaths)
    {
        // The array is copied into a list, extended by one entry and stored back as a new array.
        var list = new List<MatchStatisticsDto>(statisticsDto.matchStatistics);
        MatchStatisticsDto dto = new MatchStatisticsDto();
        dto.bulletsFired = bulletsFired;
        dto.rearmsCount = rearmsCount;
        dto.avgSpeed = avgSpeed;
        dto.kills = kills;
        dto.deaths = deaths;

        list.Add(dto);

        statisticsDto.matchStatistics = list.ToArray();

        return SavePlayerAsync();
    }

    public void ClearMatchStatistics()
    {
        statisticsDto.matchStatistics = new MatchStatisticsDto[0];

        SavePlayerAsync();
    }
}
