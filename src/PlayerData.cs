/*
 * Holds the player's profile: name, game-services flag, points, rank, coins and shooting-range
 * bullets, plus owned inventory entries and cases. Integer values live in SafeInt wrappers behind
 * plain int properties. DataToDtoMapper reads all of it to build the PlayerDto sent to the
 * backend.
 */
using System.Collections.Generic;
using System;

public class PlayerData
{

    private String name;
    private bool gameServicesConnected;
    private SafeInt points = new SafeInt();
    private SafeInt rankNo = new SafeInt();
    private SafeInt coins = new SafeInt();
    private SafeInt shootingRangeBullets = new SafeInt();

    /// <summary>
    /// Both lists start empty and their setters ignore null, so they are never null;
    /// DataToDtoMapper relies on that when it reads Count.
    /// </summary>
    private List<PlayerInventoryData> inventories = new List<PlayerInventoryData>();
    private List<CaseData> cases = new List<CaseData>();

    public String Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public List<CaseData> PlayerCases
    {
        get
        {
            return cases;
        }
        set
        {
            // Assigning null keeps the current list instead of clearing it.
            if (value != null)
            {
                this.cases = value;
            }
        }
    }
    
    public int Coins
    {
        get
        {
            return coins.Value;
        }
        set
        {
            coins.Value = value;
        }
    }

    public List<PlayerInventoryData> Inventories
    {
        get
        {
            return inventories;
        }
        set 
        {
            if (value != null)
            {
                this.inventories = value;
            }
        }
    }

    public int Points
    {
        get
        {
            return points.Value;
        }
        set
        {
            points.Value = value;
        }
    }

    /// <summary>
    /// Stored in the field rankNo and sent to the backend as rank.
    /// </summary>
    public int Rank
    {
        get
        {
            return rankNo.Value;
        }
        set
        {
            rankNo.Value = value;
        }
    }

    public int ShootingRangeBullets
    {
        get
        {
            return shootingRangeBullets.Value;
        }
        set
        {
            shootingRangeBullets.Value = value;
        }
    }

    public bool GameServicesConnected
    {
        get
        {
            return gameServicesConnected;
        }
        set
        {
            gameServicesConnected = value;
        }
    }
}
