/*
 * Checks the game end to end, one xUnit fact per feature, by passing the commands a player would
 * give ("tap X", "type X value", "key escape", "dialog yes", "quit") to Run and then asserting on
 * both the model's values and the screen text that Run, Wait and the start calls return. Controls
 * are named by object name or by a parent/child path, and a number after a name picks one of
 * several alike controls, counted from 1. Game time passes through Wait, so timed work is checked
 * just before and at its end. Several facts quit and start another session to check what a save
 * carries over. Menu calls context-menu actions the way the editor would.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

/// <summary>One test per job of JOBS.md, played from a new game as a player would.</summary>
public class JobTests
{
    [Fact]
    public void Job01_StartScreen_NewGameAndContinueOnlyWithSave()
    {
        // A first run has no save: Continue is listed but greyed, and tapping it must leave
        // MC_Game uncreated.
        string screen = Fresh();
        Assert.Contains("StartGameButton [button]", screen);
        Assert.Contains("ContinueGameButton [button, not tappable]", screen);
        Run("tap ContinueGameButton");
        Assert.Null(Host.Find("MC_Game"));

        Run("tap StartGameButton");
        Assert.NotNull(Host.Find("MC_Game"));
        // The game started here is paused before a second session begins; that session's start
        // screen then offers Continue, which loads the game.
        Run("pause");

        screen = Play.Start();
        Assert.Contains("ContinueGameButton [button]", screen);
        Run("tap ContinueGameButton");
        Assert.NotNull(Host.Find("MC_Game"));
    }

    [Fact]
    public void Job02_NewGame_StartValuesBuyableVehiclesAndHud()
    {
        NewGame();
        Assert.Equal(GameSettings.UserFirstStart_Money, U.UserMoney);
        Assert.Equal(GameSettings.UserFirstStart_Energy, U.UserEnergy);
        Assert.Equal((0, 1, 0), (U.UserTickets, U.UserLevel, U.UserPoints));
        Assert.Empty(U.UserStores);
        Assert.Equal(GameSettings.CreateBuyableVehicleCount, Controller.BuyableVehicles.Count);
        Assert.All(Controller.BuyableVehicles, v =>
        {
            Assert.Equal(10, v.VehicleParts.Count);
            Assert.InRange(v.BuyPrice, 1, v.VehicleMaxPrice);
        });
        // HUD numbers carry thousands separators, so "19,000" is the same start money checked
        // against the setting above.
        Assert.Equal("19,000", Text("UserMoney/TextValue"));
        Assert.Equal("0", Text("UserEnergy/TextValue"));
        Assert.Equal("0", Text("UserTickets/TicketsValue"));
        Assert.Equal(("1", "0"), (Text("UserLevel/txt_UserLevel"), Text("UserLevel/txt_UserPoints")));

        // The HUD follows the player's values.
        Store("Alpha");
        // Worked numbers: 19,000 at start minus the 10,000 a store costs (see Job04) leaves 9,000;
        // one energy video gives 5 energy and one ticket video 10 tickets (see Job24).
        Run("tap OpenInvitationsButton", "tap WatchVideoEnergyButton", "tap WatchVideoTicketsButton");
        Assert.Equal(("9,000", "5", "10"), (Text("UserMoney/TextValue"), Text("UserEnergy/TextValue"), Text("UserTickets/TicketsValue")));
    }

    [Fact]
    public void Job03_QuitSaves_ContinueBringsBackStoresVehiclesAndValues_PartWorkGoesOn()
    {
        NewGame();
        Store("Alpha");
        // Set-up for the save: a bought vehicle, energy and tickets from videos, and a part left
        // detaching when the game quits.
        Vehicle bought = BuyCheapest();
        VehiclePart part = Worst(bought);
        Videos(1);
        Run("tap OpenInvitationsButton", "tap WatchVideoTicketsButton");
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap Part_" + part.VehiclePartType, "tap btn_VehiclePartDetachTimer");
        // Read after all spending, so it is the amount the save must bring back.
        int money = U.UserMoney;
        // Quitting ends the session and must leave PlayerData.gd in Dir; the next Play.Start
        // begins from that file.
        Run("quit");
        Assert.True(Play.Ended);
        Assert.True(File.Exists(Path.Combine(Dir, "PlayerData.gd")));

        Play.Start();
        string screen = Run("tap ContinueGameButton");
        // The continued game holds new objects, so the vehicle is matched by type and price, not
        // by reference.
        Vehicle loaded = S.StoreVehicles.Single();
        Assert.Equal("Alpha", S.StoreName);
        Assert.Equal((bought.VehicleType, bought.BuyPrice), (loaded.VehicleType, loaded.BuyPrice));
        Assert.Equal((money, 5, 10), (U.UserMoney, U.UserEnergy, U.UserTickets));
        Assert.Contains("txt_StoreName \"Alpha\"", screen);
        Assert.Equal((N(money), "5", "10"), (Text("UserMoney/TextValue"), Text("UserEnergy/TextValue"), Text("UserTickets/TicketsValue")));

        // Looks the part up again in the loaded vehicle; the lambda still reads the old part, as
        // part is reassigned only after Single returns.
        part = loaded.VehicleParts.Single(p => p.VehiclePartType == part.VehiclePartType);
        Assert.Equal((VehiclePart.vehiclePartStatus.DETACHING, Vehicle.vehicleStatus.REMOVINGPARTS), (part.VehiclePartStatus, loaded.VehicleStatus));
        // The game clock starts at 0 in each run, so what one run waited is still to come in the next.
        double waited = loaded.getVehiclePartDetachTimer(part).TotalSeconds + 60;
        // The detach finishes with the first point; the repair started next gives the second point
        // in the third session.
        Wait(waited);
        Assert.Equal((VehiclePart.vehiclePartStatus.DETACHED, Vehicle.vehicleStatus.READY, 1), (part.VehiclePartStatus, loaded.VehicleStatus, U.UserPoints));
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap Part_" + part.VehiclePartType, "tap btn_VehiclePartRepairTimer", "quit");

        Play.Start();
        Run("tap ContinueGameButton");
        loaded = S.StoreVehicles.Single();
        part = loaded.VehicleParts.Single(p => p.VehiclePartType == part.VehiclePartType);
        Assert.Equal((VehiclePart.vehiclePartStatus.REPAIRING, Vehicle.vehicleStatus.REPAIRINGPARTS), (part.VehiclePartStatus, loaded.VehicleStatus));
        // The third session's clock starts at 0 again while the repair began near game time waited
        // in the second, so it waits that much plus the repair time and another 60 s margin.
        Wait(waited + loaded.getVehiclePartRepairTimer(part).TotalSeconds + 60);
        Assert.Equal((VehiclePart.vehiclePartStatus.ATTACHED, 100f, Vehicle.vehicleStatus.READY, 2),
            (part.VehiclePartStatus, part.VehiclePartCondition, loaded.VehicleStatus, U.UserPoints));
    }

    [Fact]
    public void Job04_CreateStore_CostsMoney_TooLittleMoneyOpensNoMoneyPanel()
    {
        NewGame();
        // Creating a store costs 10,000: 19,000 at start leaves 9,000, and the new-store panel
        // closes on success.
        Run("tap BuyNewStoreButton");
        Assert.Equal("10,000", Text("txt_NewStoreCreationCost"));
        string screen = Run("type StoreNameInput Alpha", "tap AcceptNewStoreButton");
        Assert.Equal("Alpha", U.UserStores.Single().StoreName);
        Assert.Equal(9000, U.UserMoney);
        Assert.Contains("txt_StoreName \"Alpha\"", screen);
        Assert.False(Shown("AcceptNewStoreButton"));

        // A second store with only 9,000 is refused: no store, no charge, and the no-money panel
        // shows the shortfall, 10,000 − 9,000 = 1,000.
        screen = Store("Beta");
        Assert.Single(U.UserStores);
        Assert.Equal(9000, U.UserMoney);
        Assert.Contains("\"Not Enough Money\"", screen);
        Assert.Equal("1,000", Text("MoneyField/MoneyValue"));
    }

    [Fact]
    public void Job05_StorePanel_OpenNavigateTabsAndBannerCounts()
    {
        NewGame();
        Store("Alpha");
        // Videos and energy conversions raise the money above the 10,000 that Beta costs.
        Videos(3);
        Convert(3);
        Convert(2);
        Store("Beta");
        Run("tap StoreBannerPrefab");
        // The first banner opens Alpha, which has no back button; forward goes to Beta and wraps
        // from the last store back to the first.
        Assert.Equal("Alpha", Text("StorePanel/txt_StoreName"));
        Assert.False(Shown("StoreBackButton"));
        Run("tap StoreForButton");
        Assert.Equal("Beta", Text("StorePanel/txt_StoreName"));
        // Assert.Same checks that the selected store is that very object in the list, not an equal
        // copy.
        Assert.Same(U.UserStores[1], U.selectedStore);
        Run("tap StoreForButton");
        Assert.Equal("Alpha", Text("StorePanel/txt_StoreName"));

        Assert.True(Shown("StoreVehicleList") && !Shown("StoreUpgradeList"));
        // The two tabs are exclusive: each shows its own list and hides the other.
        Run("tap Tab_Show_Upgrades");
        Assert.True(Shown("StoreUpgradeList") && !Shown("StoreVehicleList"));
        Run("tap Tab_Show_Vehicles");
        Assert.True(Shown("StoreVehicleList") && !Shown("StoreUpgradeList"));

        BuyCheapest();
        BuyCheapest();
        BuyCheapest();
        // Free, removing, repairing and selling, as the banner shows them.
        (string, string, string, string) Counts()
        {
            // Each reading first advances the game clock by one second, so every call also moves
            // running timers on by that much.
            Wait(1);
            return (Text("StoreBannerPrefab/txt_FreeVehicles_Value"), Text("StoreBannerPrefab/txt_RemovingParts_Value"),
                Text("StoreBannerPrefab/txt_RepairingParts_Value"), Text("StoreBannerPrefab/txt_SellingVehicles_Value"));
        }
        // Three vehicles bought into a store that holds six, its level as Job06 shows.
        Assert.Equal("3 / 6", Text("StoreBannerPrefab/txt_StoreLevelStatusValue"));
        Vehicle v = S.StoreVehicles[0];
        VehiclePart part = Worst(v);
        Run("tap StoreVehicleBannerPrefab", "tap Part_" + part.VehiclePartType, "tap btn_VehiclePartDetachTimer");
        // Starting the detach moves one vehicle from free to removing: 2 free, 1 removing.
        Assert.Equal(("2", "1", "0", "0"), Counts());
        Wait(v.getVehiclePartDetachTimer(part).TotalSeconds);
        // With vehicles v, A and B, two rounds of forward-then-sell put A and B on sale; the
        // forward tap after the loop wraps from B back to v, whose repair then starts, giving 0
        // free, 0 removing, 1 repairing, 2 selling.
        for (int i = 0; i < 2; i++)
            Run("tap VehicleForButton", "tap VehicleSellButton", "tap SellButton");
        Run("tap VehicleForButton", "tap Part_" + part.VehiclePartType, "tap btn_VehiclePartRepairTimer");
        Assert.Equal(("0", "0", "1", "2"), Counts());
    }

    [Fact]
    public void Job06_UpgradeStorage_WithMoneyOrEnergy_CostsShown_ButtonsOnlyWhenAffordable()
    {
        NewGame();
        Store("Alpha");
        // A new store is level 6; the next level costs 2,000 money or 1 energy, and with no energy
        // only the money button is tappable.
        Run("tap StoreBannerPrefab", "tap Tab_Show_Upgrades");
        Assert.Equal(("6", "2,000", "1"), (Text("txt_StoreLevel"), Text("txt_StoreLevelUpgrade_Money"), Text("txt_StoreLevelUpgrade_Energy")));
        Assert.True(Tappable("UpgadeButton_Money"));
        Assert.False(Tappable("UpgadeButton_Energy"));

        // The money upgrade: 9,000 − 2,000 = 7,000, room for 7 vehicles, and the next money price
        // rises to 3,542 while the energy price stays 1.
        Run("tap UpgadeButton_Money");
        Assert.Equal((7000, 7), (U.UserMoney, S.Storage_Max_Vehicles));
        Assert.Equal(("7", "3,542", "1"), (Text("txt_StoreLevel"), Text("txt_StoreLevelUpgrade_Money"), Text("txt_StoreLevelUpgrade_Energy")));

        Videos(1);
        // The store is opened again after the video, so the energy button is read with the new
        // energy on hand.
        Run("tap StoreBannerPrefab");
        Assert.True(Tappable("UpgadeButton_Energy"));
        // The energy upgrade takes 1 energy, leaving 4, keeps money at 7,000 and raises the store
        // to level 8.
        Run("tap UpgadeButton_Energy");
        Assert.Equal((7000, 4, 8), (U.UserMoney, U.UserEnergy, S.Storage_Max_Vehicles));
        Assert.Equal("8", Text("txt_StoreLevel"));
    }

    [Fact]
    public void Job07_BuyVehicle_WithEnergyAndMoney_BackAndForward_LeavesBuyableList()
    {
        NewGame();
        Store("Alpha");
        Videos(4);
        OpenBuyable();
        // Adds batches until some vehicle in the list can be bought with energy.
        while (!Controller.BuyableVehicles.Any(x => x.BuyableWithEnergy))
            Run("tap AddNewBuyableVehiclesButton");
        // Energy after the batches, the base for the energy price checked below.
        int energy = U.UserEnergy;
        var list = Controller.BuyableVehicles;
        Vehicle e = list.First(x => x.BuyableWithEnergy);
        // m is the cheapest vehicle other than e, the one bought with money further down.
        Vehicle m = list.Where(x => x != e).OrderBy(x => x.BuyPrice).First();

        Run("tap btn_VehicleBuyButton " + Nth(m));
        Assert.Equal(m.VehicleType.ToString(), Text("BuyableVehicleView/txt_VehicleName"));
        // Forward taps from m to e with wrap-around: for 6 vehicles with m at 4 and e at 1, (1 − 4
        // + 6) % 6 = 3 taps, visiting 5, 0 and 1.
        int steps = (list.IndexOf(e) - list.IndexOf(m) + list.Count) % list.Count;
        for (int i = 0; i < steps; i++)
            Run("tap BuyableForButton");
        Assert.Equal(e.VehicleType.ToString(), Text("BuyableVehicleView/txt_VehicleName"));
        Run("tap BuyableBackButton");
        // Back from e lands on the previous index, wrapping: e at 0 of 6 gives index 5.
        Assert.Equal(list[(list.IndexOf(e) + list.Count - 1) % list.Count].VehicleType.ToString(), Text("BuyableVehicleView/txt_VehicleName"));
        Run("tap BuyableForButton");
        Assert.Equal(e.EnergyBuyPrice.ToString(), Text("BuyWithEnergyButton/Text"));
        Run("tap BuyWithEnergyButton");
        Assert.Contains(e, S.StoreVehicles);
        Assert.DoesNotContain(e, Controller.BuyableVehicles);
        // An energy purchase leaves money at 9,000 and takes only e's energy price.
        Assert.Equal((9000, energy - e.EnergyBuyPrice), (U.UserMoney, U.UserEnergy));

        Run("tap btn_VehicleBuyButton " + Nth(m), "tap BuyWithMoneyButton");
        Assert.Contains(m, S.StoreVehicles);
        Assert.DoesNotContain(m, Controller.BuyableVehicles);
        Assert.Equal(9000 - m.BuyPrice, U.UserMoney);
        // Buying with money also closes the vehicle view.
        Assert.False(Shown("BuyableVehiclePanel/BuyableVehicleView"));

        // Money for the cheapest vehicle left, not the dearest: from the cheapest, forward to the
        // dearest, whose greyed button buys nothing and reports its own shortfall.
        Vehicle cheap = list.OrderBy(x => x.BuyPrice).First(), dear = list.OrderBy(x => x.BuyPrice).Last();
        // Sets money exactly to the cheapest price by adding the difference, which may be
        // negative.
        U.AddUserMoney(cheap.BuyPrice - U.UserMoney);
        int money = U.UserMoney, count = list.Count;
        // Guards the premise: the dearest vehicle must be out of reach.
        Assert.True(dear.BuyPrice > money);
        Run("tap CloseNewVehiclePanel");
        OpenBuyable();
        Run("tap btn_VehicleBuyButton " + Nth(cheap));
        // The same wrap formula as above, counting forward taps from cheap to dear.
        for (int i = (list.IndexOf(dear) - list.IndexOf(cheap) + count) % count; i > 0; i--)
            Run("tap BuyableForButton");
        Assert.False(Tappable("BuyWithMoneyButton"));
        Assert.Equal(N(dear.BuyPrice), Text("BuyWithMoneyButton/Text"));
        string screen = Run("tap BuyWithMoneyButton");
        // A refused purchase changes nothing: same money, same buyable count, still only the two
        // vehicles bought above.
        Assert.Equal((money, count, 2), (U.UserMoney, list.Count, S.StoreVehicles.Count));
        Assert.Contains("\"Not Enough Money\"", screen);
        // The no-money panel shows the shortfall, dear's price minus the money held.
        Assert.Equal(N(dear.BuyPrice - money), Text("MoneyField/MoneyValue"));
    }

    [Fact]
    public void Job08_NewBuyableVehicles_CountdownWhenNoneLeft_NewBatchForEnergy()
    {
        // A store full with six vehicles and no buyable vehicles left shows a countdown instead of
        // banners, starting between 9:00 and 9:59.
        FullStore();
        Assert.Equal(6, S.StoreVehicles.Count);
        Assert.Empty(Controller.BuyableVehicles);
        Assert.False(Shown("VehicleBannerPrefab"));
        Assert.StartsWith("00:09:", Text("txt_Timer"));

        // After 300 s the list is still empty and the timer reads four minutes and some seconds.
        Wait(300);
        Assert.Empty(Controller.BuyableVehicles);
        Assert.StartsWith("00:04:", Text("txt_Timer"));
        // 601 s in all passes even the longest start of 9:59 (599 s), so a batch of six must have
        // arrived and the timer gone.
        string screen = Wait(301);
        Assert.Equal(6, Controller.BuyableVehicles.Count);
        Assert.Equal(6, Count(screen, "VehicleBannerPrefab"));
        Assert.False(Shown("txt_Timer"));

        // One more batch doubles the list to 12, with energy ending at 0.
        screen = Run("tap AddNewBuyableVehiclesButton");
        Assert.Equal(12, Controller.BuyableVehicles.Count);
        Assert.Equal(12, Count(screen, "VehicleBannerPrefab"));
        Assert.Equal(0, U.UserEnergy);
    }

    [Fact]
    public void Job09_VehiclePanel_PartTilesWithCondition_BackAndForward()
    {
        NewGame();
        Store("Alpha");
        Videos(2);
        Convert(3);
        Vehicle first = BuyCheapest();
        Vehicle second = BuyCheapest();
        // The first vehicle banner opens the vehicle bought first.
        string screen = Run("tap StoreVehicleBannerPrefab");
        Assert.Equal(first.VehicleType.ToString(), Text("VehicleView/txt_VehicleName"));
        // The condition text puts the percent sign first and rounds with Mathf.Round, so a
        // condition of 72.6 shows as "Condition: %73".
        Assert.Equal("Condition: %" + Mathf.Round(first.VehicleCondition), Text("VehicleView/VehicleConditionBar/VehicleConditionBarText"));
        foreach (VehiclePart p in first.VehicleParts)
        {
            Assert.Equal(p.VehiclePartType.ToString(), Text("Part_" + p.VehiclePartType + "/AttachedBanner/AttachedVehiclePartName"));
            // Each part bar's fill is its condition over 100, compared to three decimals.
            Assert.Equal(p.VehiclePartCondition / 100f, Bar("Part_" + p.VehiclePartType + "/AttachedBanner/VehiclePartCondition"), 3);
        }
        // No back button on the first vehicle; with two vehicles, forward from the second wraps to
        // the first.
        Assert.False(Shown("VehicleBackButton"));
        Run("tap VehicleForButton");
        Assert.Equal(second.VehicleType.ToString(), Text("VehicleView/txt_VehicleName"));
        Assert.Equal(Worst(second).VehiclePartCondition / 100f, Bar("Part_" + Worst(second).VehiclePartType + "/AttachedBanner/VehiclePartCondition"), 3);
        Run("tap VehicleForButton");
        Assert.Equal(first.VehicleType.ToString(), Text("VehicleView/txt_VehicleName"));
    }

    [Fact]
    public void Job10_RemovePart_Timed_GivesPointAchievementAndTutorialStep()
    {
        Vehicle v = GameWithVehicle();
        VehiclePart part = Worst(v);
        // The part window names the part and labels the detach button with the detach time
        // formatted by GameSettings.FormattedTimer.
        Run("tap Part_" + part.VehiclePartType);
        Assert.Equal(part.VehiclePartType.ToString(), Text("PartWindowContainer/txt_VehiclePartName"));
        TimeSpan time = v.getVehiclePartDetachTimer(part);
        Assert.Equal(GameSettings.FormattedTimer(time), Text("btn_VehiclePartDetachTimer/txt_VehiclePartDetachTimer"));

        // Starting the detach marks part and vehicle busy, shows the started notice and relabels
        // the sell button.
        Run("tap btn_VehiclePartDetachTimer");
        Assert.Equal(VehiclePart.vehiclePartStatus.DETACHING, part.VehiclePartStatus);
        Assert.Equal(Vehicle.vehicleStatus.REMOVINGPARTS, v.VehicleStatus);
        Assert.True(Shown("VehiclePartRemovingStarted"));
        Assert.Equal("Vehicle Not Ready", Text("VehicleSellButton/Text"));
        // Two seconds short of the detach time nothing has finished and no point is given.
        Wait(time.TotalSeconds - 2);
        Assert.Equal(VehiclePart.vehiclePartStatus.DETACHING, part.VehiclePartStatus);
        Assert.Equal(0, U.UserPoints);

        // At the full time: part detached, vehicle ready, one point shown, an achievement opened
        // and the FirstVehiclePartRemove flag set in PlayerPrefs.
        Wait(2);
        Assert.Equal(VehiclePart.vehiclePartStatus.DETACHED, part.VehiclePartStatus);
        Assert.Equal(Vehicle.vehicleStatus.READY, v.VehicleStatus);
        Assert.Equal((1, "1"), (U.UserPoints, Text("txt_UserPoints")));
        Assert.True(SA_Singleton<GooglePlayManager>.Instance.GetAchievement("CgkI3qG6u_QHEAIQFg").IsOpen);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstVehiclePartRemove"));
        Assert.True(Shown("Part_" + part.VehiclePartType + "/DetachedBanner"));
        Assert.True(Shown("btn_VehiclePartRepairTimer"));
        // Though the vehicle is ready again, it cannot be sold with a part off.
        Assert.False(Tappable("VehicleSellButton"));
    }

    [Fact]
    public void Job11_RepairRemovedPart_Timed_ComesBackAttachedAt100()
    {
        Vehicle v = GameWithVehicle();
        VehiclePart part = Worst(v);
        Run("tap Part_" + part.VehiclePartType, "tap btn_VehiclePartDetachTimer");
        Wait(v.getVehiclePartDetachTimer(part).TotalSeconds);
        // The repair time is read once the part is off.
        TimeSpan time = v.getVehiclePartRepairTimer(part);
        Run("tap Part_" + part.VehiclePartType);
        Assert.Equal(GameSettings.FormattedTimer(time), Text("btn_VehiclePartRepairTimer/txt_VehiclePartRepairTimer"));

        Run("tap btn_VehiclePartRepairTimer");
        Assert.Equal(VehiclePart.vehiclePartStatus.REPAIRING, part.VehiclePartStatus);
        Assert.Equal(Vehicle.vehicleStatus.REPAIRINGPARTS, v.VehicleStatus);
        Assert.True(Shown("VehiclePartReparingStarted"));
        // Two seconds short the part is still repairing and below 100.
        Wait(time.TotalSeconds - 2);
        Assert.Equal(VehiclePart.vehiclePartStatus.REPAIRING, part.VehiclePartStatus);
        Assert.True(part.VehiclePartCondition < 100);

        // At the full time: attached at 100, vehicle ready, a second point after the detach's
        // first, the bar full and the FirstVehiclePartRepair flag set.
        Wait(2);
        Assert.Equal((VehiclePart.vehiclePartStatus.ATTACHED, 100f), (part.VehiclePartStatus, part.VehiclePartCondition));
        Assert.Equal(Vehicle.vehicleStatus.READY, v.VehicleStatus);
        Assert.Equal(2, U.UserPoints);
        Assert.Equal(1f, Bar("Part_" + part.VehiclePartType + "/AttachedBanner/VehiclePartCondition"));
        Assert.True(Shown("VehiclePartFullRepairedField"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstVehiclePartRepair"));
    }

    [Fact]
    public void Job12_InstantRepairOfPart_CostsEnergy()
    {
        NewGame();
        Store("Alpha");
        Vehicle v = BuyCheapest();
        Videos(1);
        VehiclePart part = Worst(v);
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap Part_" + part.VehiclePartType);
        // Instant repair of one part costs 2 energy: the 5 on hand leave 3, and the repair gives 3
        // points.
        Assert.Equal("2", Text("btn_VehiclePartInstantRepair/txt_VehiclePartInstantRepairCost"));
        Run("tap btn_VehiclePartInstantRepair");
        Assert.Equal((100f, VehiclePart.vehiclePartStatus.ATTACHED), (part.VehiclePartCondition, part.VehiclePartStatus));
        Assert.Equal((3, 3), (U.UserEnergy, U.UserPoints));
        Assert.True(Shown("VehiclePartFullRepairedField"));
        Assert.False(Shown("btn_VehiclePartInstantRepair"));
        // The vehicle-wide texts follow the repair: rounded condition, the complete-repair price
        // and the banner percentage formatted with the game's format and provider.
        Assert.Equal("Condition: %" + Mathf.Round(v.VehicleCondition), Text("VehicleView/VehicleConditionBar/VehicleConditionBarText"));
        Assert.Equal(v.getCompleteRepairEnergyValue().ToString(), Text("VehicleCompleteRepairCost"));
        Assert.Equal(v.VehicleConditionNormalized.ToString(GameSettings.LocationFormatetPercent, GameSettings.LocationFormatProvider),
            Text("StoreVehicleBannerPrefab/txt_VehicleCondition"));
    }

    [Fact]
    public void Job13_CompleteRepairOfVehicle_CostsEnergyPerDamagedPart()
    {
        NewGame();
        Store("Alpha");
        Vehicle v = BuyCheapest();
        int cost = v.getCompleteRepairEnergyValue();
        // A complete repair costs 3 energy per part under 100, so seven damaged parts cost 21.
        Assert.Equal(3 * v.VehicleParts.Count(p => p.VehiclePartCondition < 100), cost);
        // Video count sized from the cost: a cost of 21 gives 21 / 5 + 1 = 5 videos.
        Videos(cost / 5 + 1);
        int energy = U.UserEnergy;
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab");
        Assert.Equal(("Complete Repair", cost.ToString()), (Text("VehicleRepairButtonText"), Text("VehicleCompleteRepairCost")));
        Run("tap VehicleRepairButton");
        Assert.All(v.VehicleParts, p => Assert.Equal((100f, VehiclePart.vehiclePartStatus.ATTACHED), (p.VehiclePartCondition, p.VehiclePartStatus)));
        // Every part attached at 100, exactly the cost taken and 50 points given; the button then
        // greys and reads "Vehicle Not Ready".
        Assert.Equal((energy - cost, 50), (U.UserEnergy, U.UserPoints));
        Assert.False(Tappable("VehicleRepairButton"));
        Assert.Equal("Vehicle Not Ready", Text("VehicleRepairButtonText"));
    }

    [Fact]
    public void Job14_SellVehicle_SliderSetsPriceTimeAndCost_SaleCountsDownAndPays()
    {
        Vehicle v = GameWithVehicle();
        int money = U.UserMoney;
        Run("tap VehicleSellButton");
        Assert.True(Shown("SellWindowContainer"));
        // The price slider at 1 gives the top price and the longest sale time, kept as slowest.
        Run("type sb_VehicleSellPriceScrollbar 1");
        double slowest = v.CalculateSellTimeSpan().TotalSeconds;
        Assert.Equal(N(v.SellPrice_Max), Text("SellWindowContainer/txt_VehicleSellPrice"));
        Run("type sb_VehicleSellPriceScrollbar 0.5");
        // Price at slider 0.5 is min + (max − min) × 0.5, rounded by Math.Round, which takes
        // halves to even: min 4,000 and max 6,001 give 5,000.5, so 5,000.
        int price = (int)Math.Round(v.SellPrice_Min + (v.SellPrice_Max - v.SellPrice_Min) * 0.5);
        Assert.Equal(price, v.SellPrice);
        TimeSpan time = v.CalculateSellTimeSpan();
        // A lower price sells faster than the top one.
        Assert.True(time.TotalSeconds < slowest);
        Assert.Equal(N(price), Text("SellWindowContainer/txt_VehicleSellPrice"));
        Assert.Equal(GameSettings.FormattedTimer(time), Text("Selected_txt_VehicleSellTimer"));
        Assert.Equal(v.getInstantSellEnergyValue().ToString(), Text("txt_VehicleInstantSellEnergyValue"));

        // Starting the sale closes the sell window, shows the cancel button and counts one selling
        // vehicle on the store banner.
        Run("tap SellButton");
        Assert.Equal(Vehicle.vehicleStatus.SELLING, v.VehicleStatus);
        Assert.True(Shown("SellTimerContainer/CancelSellButton"));
        Assert.False(Shown("SellWindowContainer"));
        Assert.Equal("1", Text("StoreBannerPrefab/txt_SellingVehicles_Value"));
        // Five seconds short the vehicle is still there and unpaid; at the full time it is gone,
        // its price paid and 5 points given.
        Wait(time.TotalSeconds - 5);
        Assert.Contains(v, S.StoreVehicles);
        Assert.Equal(money, U.UserMoney);
        Wait(5);
        Assert.Empty(S.StoreVehicles);
        Assert.Equal((money + price, 5), (U.UserMoney, U.UserPoints));
        Assert.Equal(N(money + price), Text("UserMoney/TextValue"));
        Assert.False(Shown("StoreVehicleBannerPrefab"));
    }

    [Fact]
    public void Job15_CancelSale_InstantSellReadyAndSelling()
    {
        NewGame();
        Store("Alpha");
        Videos(4);
        Convert(3);
        BuyCheapest();
        BuyCheapest();
        int money = U.UserMoney, energy = U.UserEnergy;

        // Puts the shown vehicle on sale; which one that is gets found afterwards by its SELLING
        // status.
        Run("tap StoreVehicleBannerPrefab", "tap VehicleSellButton", "tap SellButton");
        Vehicle shown = S.StoreVehicles.Single(x => x.VehicleStatus == Vehicle.vehicleStatus.SELLING);
        double time = shown.CalculateSellTimeSpan().TotalSeconds;
        // Cancelling makes it ready again; waiting past the sale time then proves no sale happens
        // and no money arrives.
        Run("tap CancelSellButton");
        Assert.Equal(Vehicle.vehicleStatus.READY, shown.VehicleStatus);
        Assert.False(Shown("SellTimerContainer"));
        Wait(time + 2);
        Assert.Equal(2, S.StoreVehicles.Count);
        Assert.Equal(money, U.UserMoney);

        // On sale again, then sold at once for energy: paid once, also when its time has run out.
        Run("tap VehicleSellButton", "tap SellButton");
        Assert.Equal(Vehicle.vehicleStatus.SELLING, shown.VehicleStatus);
        // The instant sell price is read while selling, then paid once: price in money, cost in
        // energy, 10 points; waiting past the old sale time adds nothing.
        int cost = shown.getInstantSellEnergyValue();
        Assert.Equal(cost.ToString(), Text("TimerInstantSellButton/txt_InstantSellCost"));
        Run("tap TimerInstantSellButton");
        Assert.DoesNotContain(shown, S.StoreVehicles);
        Assert.Equal((money + shown.SellPrice, energy - cost, 10), (U.UserMoney, U.UserEnergy, U.UserPoints));
        Wait(time + 2);
        Assert.Equal(money + shown.SellPrice, U.UserMoney);

        // The panel goes on with the vehicle left, sold at once while ready.
        Vehicle other = S.StoreVehicles.Single();
        // After the instant sale the panel shows the remaining vehicle, sold at once from the sell
        // window while ready, for another 10 points, 20 in all.
        Assert.Equal(other.VehicleType.ToString(), Text("VehicleView/txt_VehicleName"));
        money = U.UserMoney;
        energy = U.UserEnergy;
        Run("tap VehicleSellButton");
        cost = other.getInstantSellEnergyValue();
        Assert.Equal(cost.ToString(), Text("txt_VehicleInstantSellEnergyValue"));
        Run("tap InstantSellButton");
        Assert.Empty(S.StoreVehicles);
        Assert.Equal((money + other.SellPrice, energy - cost, 20), (U.UserMoney, U.UserEnergy, U.UserPoints));
    }

    [Fact]
    public void Job16_EnergyToMoney_FromButtonOrMoneyTap()
    {
        NewGame();
        Videos(1);
        // Conversion rates shown: 1 energy for 1,000 money, up to 25 energy for 50,000.
        Run("tap EnergyConvertButton");
        Assert.Equal(("1", "1000", "25", "50000"), (Text("txt_ConvertEnergyValue1"), Text("txt_ConvertedMoneyValue1"),
            Text("txt_ConvertEnergyValue4"), Text("txt_ConvertedMoneyValue4")));
        // With 5 energy from the video: 4 energy left and 19,000 + 1,000 = 20,000 money.
        Run("tap ConvertButton1");
        Assert.Equal((4, 20000), (U.UserEnergy, U.UserMoney));
        // The second conversion is refused and changes nothing; the no-energy panel shows "1" and
        // the convert panel closes.
        string screen = Run("tap ConvertButton2");
        Assert.Equal((4, 20000), (U.UserEnergy, U.UserMoney));
        Assert.Contains("\"Not Enough Energy\"", screen);
        Assert.Equal("1", Text("EnergyField/EnergyValue"));
        Assert.False(Shown("ConvertButton1"));

        // Tapping the money display reopens the convert panel; another conversion leaves 3 energy
        // and 21,000.
        Run("tap CloseNoMoneyEnergyPanel", "tap UserMoney");
        Assert.True(Shown("ConvertButton1"));
        Run("tap ConvertButton1");
        Assert.Equal((3, 21000), (U.UserEnergy, U.UserMoney));
        Assert.Equal("21,000", Text("UserMoney/TextValue"));
    }

    [Fact]
    public void Job17_PrivateLife_BuyEatAndUseWithMoney()
    {
        NewGame();
        // Opens on the buyable tab; titles, button words and the prices of the second and third
        // items are checked in list order.
        string screen = Run("tap OpenPrivateLifeButton");
        Assert.True(Shown("ListView_Able") && !Shown("ListView_Have"));
        Assert.Equal(new[] { "City Apartment", "Burger Menu", "Gym Visit", "Gold Watch", "Motor Boat" }, Values(screen, "txt_PrivateLifeTitle"));
        Assert.Equal(new[] { "Buy", "Eat", "Use", "Buy", "Buy" }, Values(screen, "txt_PrivateLifeButtonText"));
        Assert.Equal(new[] { "15", "40" }, Values(screen, "txt_PrivateLifePrice").Skip(1).Take(2));
        // In the list the watch sits at index 3, the burger at 1 and the gym at 2.
        PrivateLife watch = Controller.UserPrivateLife[3], burger = Controller.UserPrivateLife[1], gym = Controller.UserPrivateLife[2];

        // The number picks the listed item from 1, so 4 is the watch; buying it takes 2,500
        // (19,000 → 16,500) and drops it from the buyable list.
        screen = Run("tap btn_PrivateLifeBuy 4");
        Assert.True(watch.Buyed);
        Assert.Equal(16500, U.UserMoney);
        Assert.Equal(new[] { "City Apartment", "Burger Menu", "Gym Visit", "Motor Boat" }, Values(screen, "txt_PrivateLifeTitle"));

        // With the watch gone, items 2 and 3 are burger and gym; using them counts one use each,
        // costs 15 + 40 and marks neither bought.
        Run("tap btn_PrivateLifeBuy 2", "tap btn_PrivateLifeBuy 3");
        Assert.Equal((1, 1, 16500 - 15 - 40), (burger.Used, gym.Used, U.UserMoney));
        Assert.False(burger.Buyed || gym.Buyed);

        // The owned tab lists only the watch.
        screen = Run("tap Tab_Show_Have");
        Assert.True(Shown("ListView_Have") && !Shown("ListView_Able"));
        Assert.Equal(new[] { "Gold Watch" }, Values(screen, "txt_PrivateLifeTitle"));
    }

    [Fact]
    public void Job18_Tutorial_StartHighlights_CompletesOnItsEvent_RewardCollected()
    {
        string screen = NewGame();
        // A new game lists eight tutorial steps, each offering Start.
        Assert.Equal(new[] { "Your first store", "Your first vehicle", "Remove a part", "Repair a part", "Sell a vehicle", "Sign in", "Daily bonus", "Tire cards" },
            Values(screen, "txt_TutorialTitle"));
        Assert.All(Values(screen, "txt_TutorialActionButton"), t => Assert.Equal("Start", t));

        // Starting the first step hides the list, highlights the new-store button and adds an
        // XTweenBlink to the accept button.
        screen = Run("tap btn_TutorialActionButton");
        Assert.False(Shown("TutorialSteps"));
        Assert.Contains("BuyNewStoreButton [button] [highlighted]", screen);
        Assert.NotNull(Host.FindAny("AcceptNewStoreButton").GetComponent<XTweenBlink>());

        // Creating the store completes the step: list back, highlight gone, FirstStore flag set,
        // and that step's button turns to Collect.
        screen = Store("Alpha");
        Assert.True(Shown("TutorialSteps"));
        Assert.DoesNotContain("[highlighted]", screen);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("FirstStore"), PlayerPrefs.GetInt("FirstVehicle")));
        Assert.Equal("Your first store", Values(screen, "txt_TutorialTitle")[0]);
        Assert.Equal(new[] { "Collect", "Start" }, Values(screen, "txt_TutorialActionButton").Take(2));

        // Collect gives 5 energy; one second later that step is gone and seven remain.
        Run("tap btn_TutorialActionButton");
        Assert.Equal(5, U.UserEnergy);
        screen = Wait(1);
        Assert.Equal(7, Values(screen, "txt_TutorialTitle").Length);
        Assert.DoesNotContain("Your first store", Values(screen, "txt_TutorialTitle"));

        // A step highlights again what an earlier step highlighted and reset on completing.
        Run("tap btn_TutorialActionButton 7", "tap OpenInvitationsButton", "tap WatchVideoTicketsButton", "tap TireCard1");
        // Of the seven left, step 7 is the tire-card step; a tapped card sets OpenTicketCards.
        Assert.Equal(1, PlayerPrefs.GetInt("OpenTicketCards"));
        screen = Run("tap CloseInvitationsPanel", "tap TutorialButton", "tap btn_TutorialActionButton 7");
        Assert.Contains("OpenInvitationsButton [button] [highlighted]", screen);
    }

    [Fact]
    public void Job19_TireCardsCostTickets_QuestAcceptedProgressesAndPays()
    {
        NewGame();
        // One ticket video gives 10 tickets; a card costs one and shows a value from 0 to 4, while
        // untapped cards show nothing.
        Run("tap OpenInvitationsButton", "tap WatchVideoTicketsButton");
        Assert.True(Tappable("TireCard1"));
        Run("tap TireCard1");
        Assert.Equal(9, U.UserTickets);
        Assert.InRange(int.Parse(Text("TireCard1/txt_CardValue")), 0, 4);
        Assert.Equal("", Text("TireCard2/txt_CardValue"));

        Assert.Null(U.ActiveGPQuest);
        // Accepting sets the collect-100-tires quest with target 100 and closes the quest
        // container.
        Run("tap SelectQuestButton");
        GP_Quest quest = U.ActiveGPQuest;
        Assert.Equal((GPSID.quest_collect_100_tires, 100L), (quest.Id, quest.TargetProgress));
        Assert.False(Shown("SelectQuestContainer"));

        // Only cards tapped after accepting count, so the progress equals card 2's value and the
        // status reads " n / 100 ".
        Run("tap TireCard2");
        long progress = quest.CurrentProgress;
        Assert.Equal(Text("TireCard2/txt_CardValue"), progress.ToString());
        Assert.Equal(" " + progress + " / 100 ", Text("QuestStatus/txt_QuestStatus"));

        // The accepted quest goes on after a restart.
        Run("quit");
        Play.Start();
        Run("tap ContinueGameButton", "tap OpenInvitationsButton");
        quest = U.ActiveGPQuest;
        Assert.Equal((GPSID.quest_collect_100_tires, progress), (quest.Id, quest.CurrentProgress));
        // Up to 300 commands: a ticket video when out of tickets, else the next of cards 1 to 4,
        // until the quest pays out energy.
        for (int i = 0; i < 300 && U.UserEnergy == 0; i++)
            Run(U.UserTickets == 0 ? "tap WatchVideoTicketsButton" : "tap TireCard" + (i % 4 + 1));
        // The reward is 10 energy; progress stops between 100 and 103, as the last card adds at
        // most 4 to a count of at most 99, while the status text caps at 100.
        Assert.Equal(10, U.UserEnergy);
        Assert.InRange(quest.CurrentProgress, 100, 103);
        Assert.Equal(" 100 / 100 ", Text("QuestStatus/txt_QuestStatus"));
    }

    [Fact]
    public void Job20_DailyBonus_CountsDown_GivesTicketsOnlyWhenSignedIn()
    {
        NewGame();
        Run("tap OpenInvitationsButton");
        // The 5-minute bonus starts with four minutes and some seconds showing and no collect
        // button.
        Assert.Equal("5 Min", Text("DailyBonus_5Min/TitleText"));
        Assert.StartsWith("00:04:", Text("DailyBonus_5Min/CollectTimer"));
        Assert.False(Shown("CollectBonus_5Min"));

        // At 290 s the button is still hidden; at 300 s it is shown and tappable.
        Wait(290);
        Assert.False(Shown("CollectBonus_5Min"));
        Wait(10);
        Assert.True(Shown("CollectBonus_5Min") && Tappable("CollectBonus_5Min"));
        // Collecting while signed out gives no tickets and hides the button.
        Run("tap CollectBonus_5Min");
        Assert.Equal(0, U.UserTickets);
        Assert.False(Shown("CollectBonus_5Min"));

        // Signed in, the next round pays 5 tickets and the timer starts over.
        Run("tap GPLoginButton");
        Wait(290);
        Assert.False(Shown("CollectBonus_5Min"));
        Wait(10);
        Run("tap CollectBonus_5Min");
        Assert.Equal(5, U.UserTickets);
        Assert.Equal("5", Text("UserTickets/TicketsValue"));
        Assert.StartsWith("00:04:", Text("DailyBonus_5Min/CollectTimer"));
    }

    [Fact]
    public void Job21_GooglePlay_SignIn_ShopAsksFirst_ScoresAchievementsAndLeaderboards()
    {
        NewGame();
        // Before sign-in the shop only offers to connect.
        Run("tap OpenShopButton");
        Assert.True(Shown("NoGooglePlayPanel/ConnectButton"));
        Run("tap CloseNoGooglePlayPanel", "tap CloseShopPanel");

        // Signing in connects and hides the login button.
        Run("tap GPLoginButton");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.False(Shown("GPLoginButton"));

        GooglePlayManager gp = SA_Singleton<GooglePlayManager>.Instance;
        // The first store opens one achievement; the second store adds one step to the next
        // achievement, which stays shut.
        Store("Alpha");
        Assert.True(gp.GetAchievement("CgkI3qG6u_QHEAIQAQ").IsOpen);
        Assert.False(gp.GetAchievement("CgkI3qG6u_QHEAIQAg").IsOpen);
        Videos(3);
        Convert(3);
        Store("Beta");
        Assert.Equal(1, gp.GetAchievement("CgkI3qG6u_QHEAIQAg").CurrentSteps);
        Assert.False(gp.GetAchievement("CgkI3qG6u_QHEAIQAw").IsOpen);

        Vehicle v = BuyCheapest();
        // Instant repair gives 3 points, which the points leaderboard records and which tapping
        // UserLevel logs.
        Run("tap StoreVehicleBannerPrefab", "tap Part_" + Worst(v).VehiclePartType, "tap btn_VehiclePartInstantRepair");
        Assert.Equal(3, U.UserPoints);
        Assert.Equal(3, gp.GetLeaderBoard("LEADERBOARD_ID_USER_POINTS").Score);
        Assert.Contains("LEADERBOARD_ID_USER_POINTS=3", Logged("tap UserLevel"));

        // Stores three to six reach the chain's last tier.
        Videos(5);
        // Money for four more stores, making six in all.
        Convert(4);
        foreach (string name in new[] { "C", "D", "E", "F" })
            Store(name);
        Assert.Equal(1, gp.GetAchievement("CgkI3qG6u_QHEAIQBg").CurrentSteps);
    }

    [Fact]
    public void Job22_Gifts_SendRequest_PendingPrompt_AcceptedGiftGives25Tickets()
    {
        NewGame();
        // Sending and requesting each log their event, plus a gift result event.
        Run("tap OpenInvitationsButton", "tap SendTicketButton", "tap RequestTicketButton");
        Assert.Contains("event GameStats/Gift/SendTicket", Analytics);
        Assert.Contains("event GameStats/Gift/RequestTicket", Analytics);
        Assert.Contains("event GameStats/OnGiftResult/isSuccess", Analytics);

        // An incoming gift asks first: one gift waiting and no tickets until the dialog is
        // answered yes, which gives 25.
        string screen = Run("gift Bob");
        Assert.Contains("Dialog \"Pending Gifts Detected\"", screen);
        Assert.Equal("1", Text("Gifts/txt_WaitingGiftCount"));
        Assert.Equal(0, U.UserTickets);
        Run("dialog yes");
        Assert.Equal(25, U.UserTickets);
        Assert.Equal("25", Text("UserTickets/TicketsValue"));
    }

    [Fact]
    public void Job23_Shop_PricesOnceSignedIn_PaidPurchaseGivesEnergy()
    {
        NewGame();
        Run("tap OpenShopButton");
        // Prices stay empty until signed in; connecting fills five prices and hides the connect
        // button.
        Assert.Equal("", Text("txt_Product_1_value"));
        Run("tap ConnectButton");
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
        Assert.False(Shown("NoGooglePlayPanel/ConnectButton"));
        Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$19.99" },
            Enumerable.Range(1, 5).Select(i => Text("txt_Product_" + i + "_value")));
        Assert.True(Tappable("btn_inVisibleBuyProduct_2"));
        // An unapproved purchase gives nothing; after ApproveNextPurchaseForTest the same product
        // gives 25 energy.
        Run("tap btn_inVisibleBuyProduct_2");
        Assert.Equal(0, U.UserEnergy);

        AndroidInAppPurchaseManager.Client.ApproveNextPurchaseForTest();
        Run("tap btn_inVisibleBuyProduct_2");
        Assert.Equal(25, U.UserEnergy);
        Assert.Equal("25", Text("UserEnergy/TextValue"));
    }

    [Fact]
    public void Job24_RewardedVideos_TicketsEnergyAndAdEvents()
    {
        NewGame();
        Run("tap OpenInvitationsButton");
        Assert.Equal("Watch Video", Text("WatchVideoEnergyButton/txt_WatchAdButton"));
        // One ticket video gives 10 tickets, one energy video 5 energy.
        Run("tap WatchVideoTicketsButton");
        Assert.Equal((10, 0), (U.UserTickets, U.UserEnergy));
        Run("tap WatchVideoEnergyButton");
        Assert.Equal((10, 5), (U.UserTickets, U.UserEnergy));

        bool? finished = null;
        // Listens for the ad result; Advertisement.Show reports Finished unless TestResult is set,
        // so finished must be true.
        Advertising_UnityAds.OnUnityAdsShowResult += ok => finished = ok;
        Run("tap RewardedAdButton");
        Assert.True(finished);
        Assert.Contains("event GameStats/Advertising/UnityAdsShow", Analytics);
        Assert.Contains("event GameStats/Advertising/UnityAdsFinished", Analytics);
    }

    [Fact]
    public void Job25_Language_ChoiceUpdatesLabelBoxAndTexts_PanelCloses()
    {
        NewGame();
        Run("tap CloseTutorialPanel");
        // The language list holds nine entries.
        string screen = Run("tap ChangeLanguageButton");
        Assert.Equal(9, Count(screen, "Language_"));
        Assert.Equal("German", Text("Language_German/txt_LanguageValue"));

        // Choosing German switches the localization, the button label and the new-store label, and
        // closes the list; reopened, German is marked green and English is not.
        Run("tap Language_German");
        Assert.Equal("Localization_German", XLocalization.language);
        Assert.Equal("German", Text("ChangeLanguageButton/txt_SelectetLanguage"));
        Assert.False(Shown("Language_German"));
        Assert.Equal("Neuer Laden", Text("BuyNewStoreButton/Label"));
        screen = Run("tap ChangeLanguageButton");
        Assert.Contains("Language_German [colour 00FF00]", screen);
        Assert.DoesNotContain("Language_English [colour", screen);

        Run("tap Language_Spanish");
        Assert.Equal("Nueva tienda", Text("BuyNewStoreButton/Label"));
        // Back to English: label and texts return, and German loses its mark.
        screen = Run("tap ChangeLanguageButton", "tap Language_English", "tap ChangeLanguageButton");
        Assert.Equal(("English", "New Store"), (Text("ChangeLanguageButton/txt_SelectetLanguage"), Text("BuyNewStoreButton/Label")));
        Assert.DoesNotContain("Language_German [colour", screen);
    }

    [Fact]
    public void Job26_Panels_SlideInAndOut_EscapeClosesOpenPanels_SoundsPlay()
    {
        NewGame();
        Run("tap CloseTutorialPanel");
        // PrivateLifePanel starts off to the left, at least a screen width away; opening moves it
        // to 0 and plays PanelOpen.
        Transform life = Host.FindAny("PrivateLifePanel").transform;
        Assert.True(life.localPosition.x <= -Screen.width);
        string screen = Run("tap OpenPrivateLifeButton");
        Assert.Equal(0f, life.localPosition.x);
        Assert.Contains("Sounds: PanelOpen", screen);

        // Private Life (open already), then Invitations; then the other order.
        foreach (string[] order in new[] { new[] { "OpenInvitationsButton" }, new[] { "OpenInvitationsButton", "OpenPrivateLifeButton" } })
        {
            // Either way Escape must close both panels with two close sounds, and after one second
            // the panel is off screen again.
            Run(order.Select(button => "tap " + button).ToArray());
            screen = Run("key escape");
            Assert.False(Shown("InvitationsPanel") || Shown("PrivateLifePanel"));
            Assert.Contains("Sounds: PanelClose, PanelClose", screen);
            Wait(1);
            Assert.True(life.localPosition.x <= -Screen.width);
        }

        // Opening the new-store panel over the other two and then closing it leaves none of the
        // three shown.
        Run("tap OpenPrivateLifeButton", "tap OpenInvitationsButton", "tap BuyNewStoreButton");
        Run("tap CloseNewStorePanel");
        Assert.False(Shown("PrivateLifePanel") || Shown("InvitationsPanel") || Shown("NewStorePanel"));
    }

    [Fact]
    public void Job27_Exit_NoStays_YesSavesAndQuits()
    {
        NewGame();
        Store("Alpha");
        // Exit asks first; No keeps the game running, logs the NO event and writes no save.
        string screen = Run("tap ExitGameButton");
        Assert.Contains("Dialog \"Exit Game\": Are you sure you want to Exit? [yes/no]", screen);
        Run("dialog no");
        Assert.False(Play.Ended);
        Assert.Contains("event ExitGame/OnDialogClose/NO", Analytics);
        Assert.False(File.Exists(Path.Combine(Dir, "PlayerData.gd")));

        // Yes quits with that single line of output and writes PlayerData.gd.
        Run("tap ExitGameButton");
        Assert.Equal("The game has quit.\n", Run("dialog yes"));
        Assert.True(Play.Ended);
        Assert.True(File.Exists(Path.Combine(Dir, "PlayerData.gd")));
    }

    [Fact]
    public void Job28_DaysSinceLastLogin_CountedOnANewDayOnly()
    {
        NewGame();
        // A new game counts one day and stores today's date as the last login.
        Assert.Equal(1, U.DaysSinceLastLogin);
        Assert.Equal(JaldeRexTime.GetFormattedTime(), U.LastLoginDate);
        Run("quit");

        // Two continues on the same day leave the count at 1.
        Play.Start();
        Run("tap ContinueGameButton", "quit");
        Play.Start();
        Run("tap ContinueGameButton");
        Assert.Equal(1, U.DaysSinceLastLogin);
        Run("quit");

        Play.Start();
        // A day of game clock passes on the start screen before continuing, so the count becomes 2
        // and the date becomes the new day.
        Wait(86400);
        Run("tap ContinueGameButton");
        Assert.Equal(2, U.DaysSinceLastLogin);
        Assert.Equal(UnbiasedTime.Instance.Now().ToString("yyyy-MM-dd"), U.LastLoginDate);
    }

    [Fact]
    public void Job29_EditorActions_AdminTestsLanguageMenuAndHouseAd()
    {
        Fresh();
        MC_Main main = Host.FindAny("Canvas").GetComponent<MC_Main>();
        // The language context-menu items on MC_Main switch the localization directly.
        Menu(main, "Change Language to German");
        Assert.Equal("Localization_German", XLocalization.language);
        Menu(main, "Change Language to Turkish");
        Assert.Equal("Localization_Turkish", XLocalization.language);
        Menu(main, "Change Language to English");
        Assert.Equal("Localization_English", XLocalization.language);

        // The house ad opens a store page through Application.OpenURL, whose printed line is
        // checked.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Logged("tap HouseAdButton"));

        Run("tap StartGameButton");
        Store("Alpha");
        AdminTests admin = Host.FindAny("AdminTests").GetComponent<AdminTests>();
        // Random money on top of 9,000 lands between 9,100 and 9,999; random energy between 1 and
        // 9.
        Menu(admin, "Add Random Money");
        Assert.InRange(U.UserMoney, 9100, 9999);
        Menu(admin, "Add Random Energy");
        Assert.InRange(U.UserEnergy, 1, 9);
        Videos(2);
        Convert(3);
        Store("Beta");
        // Renaming changes the first store's name on its banner and leaves Beta's as it was.
        Menu(admin, "Change Store Name");
        string screen = Run("show");
        Assert.Equal("JaldeRex", S.StoreName);
        Assert.Equal(new[] { "JaldeRex", "Beta" }, Values(screen, "txt_StoreName").Take(2));
    }

    /// <summary>What the editor does for a context menu item: finds the method by its attribute and calls it.</summary>
    static void Menu(MonoBehaviour target, string item)
    {
        // Searches public and non-public instance methods, which covers inherited public ones but
        // not private ones declared in a base class; Single throws when no method, or more than
        // one, carries the label.
        System.Reflection.MethodInfo method = target.GetType()
            .GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
            .Single(m => m.GetCustomAttributes(typeof(ContextMenu), false).Cast<ContextMenu>().Any(c => c.menuItem == item));
        // Invoked with no arguments, so the marked method must take none.
        method.Invoke(target, null);
    }
}
