/*
 * Exercises the armory menu against the in-process backend: opening cases, the daily prize panel,
 * buying and equipping masks, options that outlive a restart, quality levels and weighted random
 * draws. Most tests call StartAndLoad first, then drive the UI with Run commands such as click,
 * type, call and show. They check both the profile held by ProfileManager and the objects found in
 * the scene. Steps that take time go through Wait or RunUntil before the next assertion.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Host.Program;

public class ArmoryTests : BackendTest
{
    /// <summary>
    /// A property rather than a field, so each use reads the profile current at that moment,
    /// including one loaded again after a restart.
    /// </summary>
    private PlayerData Player { get { return ProfileManager.Instance.PlayerData; } }

    [Fact]
    public void AnOwnedCaseOpensGrantsTheDropPlaysAndItsExitHidesIt()
    {
        StartAndLoad();
        // The case goes straight into the profile, so OpenCase finds it owned; the next test
        // passes case 2 with nothing added and expects no opening.
        ProfileManager.Instance.AddCase(1);

        Run("call Armory ArmoryController.OpenCase 1");

        Assert.Empty(Player.PlayerCases);
        int dropped = Assert.Single(Player.Inventories).Inventory.NumberCode;
        // The drop is not fixed by the test; any of these three codes is accepted, and the menu
        // must show that item's name.
        Assert.Contains(dropped, new[] { 101, 103, 201 });
        Assert.Equal(PrefabContainer.instance.GetInventoryData(dropped).name, Find("caseOpenMenu/textInventoryName").GetComponent<UnityEngine.UI.Text>().text);
        CaseOpeningObject opener = Object.FindObjectOfType<CaseOpeningObject>();
        Assert.Equal(CaseOpeningObject.State.Simulating, opener.state);
        // Right after the call the opener is still simulating; one second later it must report the
        // case as opened.
        Wait(1f);
        Assert.True(opener.isCaseOpened);

        Run("click buttonExit");
        Assert.False(opener.longCase.gameObject.activeSelf || opener.shortCase.gameObject.activeSelf);
        Assert.False(Find("caseOpenMenu", true).activeSelf);

        // The token is read before Quit, so the server's stored profile for it can be checked
        // afterwards for the new inventory id.
        string token = SessionToken.Get();
        Quit();
        Assert.Contains(Player.Inventories[0].Inventory.Id, server.GetPlayerJson(token));
    }

    [Fact]
    public void ACaseThePlayerDoesNotOwnIsNotOpened()
    {
        StartAndLoad();

        Run("call Armory ArmoryController.OpenCase 2");

        Assert.Empty(Player.Inventories);
        Assert.False(Find("caseOpenMenu", true).activeSelf);
    }

    [Fact]
    public void APrizeIsShownInTheGiftPanelAndCreditedOnce()
    {
        // Removing the key undoes the base constructor's setting, so this start is due a prize.
        PlayerPrefs.DeleteKey("LAST_PRIZE_TIME");
        StartAndLoad();
        Wait(0.5f);

        Assert.True(Find("Armory/giftDropPanel").activeSelf);
        // Counts which kinds of prize seem given: one for coins at 1100, one for bullets at 120,
        // plus one per case; exactly one must apply.
        int gains = (Player.Coins == 1100 ? 1 : 0) + (Player.ShootingRangeBullets == 120 ? 1 : 0) + Player.PlayerCases.Count;
        RunUntil(() => !Find("Armory/giftDropPanel", true).activeSelf);
        Assert.Equal(1, gains);
        // Recomputed after the panel closes; an equal count shows that closing it credited nothing
        // more.
        Assert.Equal(gains, (Player.Coins == 1100 ? 1 : 0) + (Player.ShootingRangeBullets == 120 ? 1 : 0) + Player.PlayerCases.Count);
    }

    [Fact]
    public void ABoughtMaskIsEquippedAndCancelled()
    {
        StartAndLoad();
        // The mask is bought before the inventory menu opens, so its item starts owned but not
        // equipped.
        ProfileManager.Instance.BuyInventory(201);
        Run("click buttonInventory");

        Run("click mask201");
        Assert.Equal(201, ManagerInventory.Instance.inventory.mask);
        Assert.True(Player.Inventories[0].Selected);
        Assert.True(Find("equippedMask").activeSelf);

        Run("click equippedMask");
        // -1 stands for no mask equipped, the same value the next test sets by hand.
        Assert.Equal(-1, ManagerInventory.Instance.inventory.mask);
        Assert.False(Player.Inventories[0].Selected);
        Assert.False(Find("equippedMask", true).activeSelf);
    }

    [Fact]
    public void AMaskNotBoughtShowsTheBuyButtonWhichBuysAndEquipsItOnceTheCoinsReachItsPrice()
    {
        StartAndLoad();
        ManagerInventory.Instance.inventory.mask = -1;
        Run("click buttonInventory");
        Assert.Contains("textPrice \"500\"", Run("show mask202"));

        Run("click mask202");

        Assert.True(Find("buttonBuyGO").activeSelf);
        Assert.Equal(-1, ManagerInventory.Instance.inventory.mask);

        // The asserts imply a starting balance of 1000: 1000 - 501 leaves 499, below the 500
        // price, so the buy click changes nothing.
        ProfileManager.Instance.AddCoins(-501);
        Run("click buttonBuyGO");
        Assert.Equal(499, Player.Coins);
        Assert.Empty(Player.Inventories);

        // Adding 1 makes 500, exactly the price, so this click buys and equips the mask and leaves
        // 0 coins.
        ProfileManager.Instance.AddCoins(1);
        Run("click buttonBuyGO");
        Assert.Equal(0, Player.Coins);
        Assert.Equal(202, ManagerInventory.Instance.inventory.mask);
        Assert.True(Player.Inventories[0].Selected);
        Assert.True(Find("mask202/okIconGO").activeSelf);
        Assert.False(Find("buttonBuyGO", true).activeSelf);
    }

    [Fact]
    public void TheNicknameAndTheSensitivitySetInOptionsAreThereAtTheNextStart()
    {
        StartAndLoad();
        Run("click buttonOptions");
        Run("type inputName Bob");
        Run("type sliderSensiv 0.8");
        Wait(0.5f);

        Restart();
        // Reset after the restart so a static left over from the first run cannot satisfy the
        // check; the value must come back from what was stored.
        GameOptions.sensivityCoeff = 1f;
        StartAndLoad();
        Run("click buttonOptions");

        Assert.Equal("Bob", ManagerProfile.instance.name);
        Assert.Contains("[input \"Bob\"]", Run("show options"));
        Assert.Contains("[slider 0.8]", Run("show options"));
        Assert.Equal(2.2f, GameOptions.sensivity, 3);
    }

    [Fact]
    public void AnEmptyNicknameBecomesTheDefaultName()
    {
        StartAndLoad();
        Run("click buttonOptions");
        Run("type inputName Bob");

        // Typing with no text empties the field, and the profile name then falls back to the
        // default.
        Run("type inputName");

        Assert.Equal("Player Name", Player.Name);
    }

    [Fact]
    public void TheQualityMenuListsTheLevelsAndSetsOne()
    {
        StartAndLoad();
        Run("click buttonOptions");
        // One button is expected per quality level Unity reports.
        Assert.Equal(QualitySettings.names.Length, Find("qualityMenu").GetComponentsInChildren<UnityEngine.UI.Button>().Length);

        Run("click Simple");

        Assert.Equal("Simple", QualityManager.Instance.GetCurrentName());
    }

    [Fact]
    public void DrawsFollowTheWeights()
    {
        Dictionary<string, int> counts = new Dictionary<string, int> { { "a", 0 }, { "b", 0 }, { "c", 0 } };
        for (int i = 0; i < 4000; i++) {
            // Each pass draws once from a:1, b:3 and once from c:1, b:1. Over 4000 passes "a"
            // expects 4000 × 1/4 = 1000 and "c" expects 4000 × 1/2 = 2000.
            counts[Utilities.RandomGet(new Dictionary<string, int> { { "a", 1 }, { "b", 3 } })]++;
            counts[Utilities.RandomGet(new Dictionary<string, int> { { "c", 1 }, { "b", 1 } })]++;
        }

        // Both ranges allow 150 either side of the expected count; "b" takes the rest and is not
        // checked.
        Assert.InRange(counts["a"], 850, 1150);
        Assert.InRange(counts["c"], 1850, 2150);
    }
}
