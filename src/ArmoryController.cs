using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The armory of the start menu: it opens the player's cases with the case opener and its menu,
/// and gives the prize of the day in the gift panel once the profile is ready.
/// </summary>
public class ArmoryController : Singleton<ArmoryController>
{
    private const string TAG = "ArmoryController";

    public CaseOpenMenuControl caseOpenMenu;
    public UI_GiftDropPanel giftDropPanel;

    private CaseOpeningObject caseOpener;
    private bool prizeChecked;

    public void InitCaseOpener(CaseOpeningObject caseOpener)
    {
        this.caseOpener = caseOpener;
    }

    /// <summary>
    /// Draws the dropped item by weight from the case's contents, grants it and plays the opening.
    /// </summary>
    public void OpenCase(int caseCode)
    {
        ProfileManager profile = Singleton<ProfileManager>.Instance;
        if (profile.PlayerData.PlayerCases.Find(c => c.NumberCode == caseCode) == null) {
            Log.Error(TAG, "The player has no case " + caseCode);
            return;
        }
        Dictionary<InventoryData, int> contents = new Dictionary<InventoryData, int>();
        foreach (CaseInventoryData item in profile.GetAllCases().Find(c => c.NumberCode == caseCode).Inventories) {
            contents[item.Inventory] = (int)item.Weight;
        }
        InventoryData dropped = Utilities.RandomGet(contents);
        profile.OpenCase(caseCode, dropped.NumberCode);

        caseOpener.SetInventory(PrefabContainer.instance.GetInventoryData(dropped.NumberCode));
        caseOpener.SimulateAction();
        caseOpenMenu.SetInventory(dropped.NumberCode);
        caseOpenMenu.SetActive(true);
    }

    public void StopSimulating()
    {
        if (caseOpener != null) {
            caseOpener.StopSimulating();
        }
        caseOpenMenu.SetActive(false);
    }

    /// <summary>
    /// Once the profile is ready, a prize drawn by weight is credited, shown in the gift panel and
    /// counted as shown.
    /// </summary>
    void Update()
    {
        ProfileManager profile = Singleton<ProfileManager>.Instance;
        if (prizeChecked || profile.PlayerData == null) {
            return;
        }
        prizeChecked = true;
        if (!profile.IsPrizeAvailable()) {
            return;
        }
        Dictionary<PrizeData, int> prizes = new Dictionary<PrizeData, int>();
        foreach (PrizeData prize in profile.GetPrizes()) {
            prizes[prize] = prize.Weight;
        }
        PrizeData won = Utilities.RandomGet(prizes);
        if (won.IsCoins()) {
            profile.AddCoins(won.Count);
            giftDropPanel.Show(() => { }, UI_GiftDropPanel.Type.Coin, "+" + won.Count);
        } else if (won.IsBullets()) {
            profile.AddBullets(won.Count);
            giftDropPanel.Show(() => { }, UI_GiftDropPanel.Type.Cartrige, "+" + won.Count);
        } else {
            CaseData caseData = profile.GetAllCases().Find(c => c.Code == won.Type);
            profile.AddCase(caseData.NumberCode);
            giftDropPanel.Show(() => { }, UI_GiftDropPanel.Type.Case, caseData.Name);
            giftDropPanel.SetCaseType(won.IsProCase() ? 1 : won.IsArmyCase() ? 2 : won.IsRebelCase() ? 3 : won.IsMercenaryCase() ? 4 : 0);
        }
        profile.PrizeShown();
    }
}
