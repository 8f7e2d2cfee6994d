/*
 * Tests the game's rules and error paths with xUnit: the level for given points, refusals when
 * energy or tickets run short, store upgrade costs and naming, a vehicle's price, sell time,
 * energy and part timers, save and load, panel slides, leftover event handlers, gifts and ads.
 * Most tests start with NewGame or Fresh, then drive the game with scripted Run commands such as
 * "tap X", "type", "pause", "quit", "gift" and "dialog", along with Wait, Videos and Convert. They
 * then check values and the screen text that Run returns. Handlers and Stale use reflection to
 * find delegates whose target is a destroyed Unity object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static G;

/// <summary>The rules and error paths the jobs rest on.</summary>
public class RuleTests
{
    // ------------------------------------------------------------ levels and shortfalls

    [Theory]
    [InlineData(50, 1)]
    [InlineData(100, 2)]
    [InlineData(101, 3)]
    [InlineData(2500, 9)]
    [InlineData(2501, 10)]
    public void UserLevel_FollowsPointBoundaries(int points, int level)
    {
        NewGame();
        // The rows test both sides of two boundaries: 100 points is still level 2 and 101 is level
        // 3, while 2500 is level 9 and 2501 is level 10, so each boundary value belongs to the
        // lower level.
        Assert.Equal(level, U.getUserLevel(points));
    }

    /// <summary>
    /// The energy row runs 5 short when adding buyable vehicles from a store, and the tickets row
    /// runs 1 short on the first tire card in the invitations panel.
    /// </summary>
    [Theory]
    [InlineData("energy", "EnergyField/EnergyValue", "Not Enough Energy", 5)]
    [InlineData("tickets", "TicketsField/TicketValue", "Not Enough Tickets", 1)]
    public void Shortfall_ReportsMissingAmount_ChangesNothing_PanelShowsIt(string what, string field, string title, int missing)
    {
        NewGame();
        Store("Alpha");
        // Starting at -1 makes the test fail if no event fires, and all three events write the
        // same variable, so whichever one fires is caught.
        float reported = -1;
        UserBase.OnNotEnoughMoney += value => reported = value;
        UserBase.OnNotEnoughEnergy += value => reported = value;
        UserBase.OnNotEnoughTickets += value => reported = value;
        // This snapshot of balances and counts is compared after the refused action, to show it
        // bought and spent nothing.
        var before = (U.UserMoney, U.UserEnergy, U.UserTickets, U.UserStores.Count, Controller.BuyableVehicles.Count);

        string screen = what == "energy" ? Run("tap StoreBannerPrefab", "tap BuyNewCarsButton", "tap AddNewBuyableVehiclesButton")
            : Run("tap OpenInvitationsButton", "tap TireCard1");
        Assert.Equal(missing, reported);
        Assert.Equal(before, (U.UserMoney, U.UserEnergy, U.UserTickets, U.UserStores.Count, Controller.BuyableVehicles.Count));
        // Run's screen text quotes each label, so the title is matched with its quotes.
        Assert.Contains("\"" + title + "\"", screen);
        // The panel's value field shows the missing amount formatted by N, not the full price.
        Assert.Equal(N(missing), Text(field));
        // Only the field for the missing currency may be visible.
        Assert.Single(new[] { "MoneyField", "EnergyField", "TicketsField" }, Shown);

        Run("tap CloseNoMoneyEnergyPanel");
        Assert.False(Shown("NoMoneyEnergyPanel"));
    }

    // ------------------------------------------------------------ stores

    [Theory]
    [InlineData(6, 6f, 2000, 1)]      // a new store's defaults
    [InlineData(7, 3f, 3542, 1)]      // after one upgrade: 2000 × log3(7); energy = money / 2000, truncated
    [InlineData(27, 1.01f, 200000, 50)] // a huge log: both costs at their caps
    [InlineData(28, 1f, 200000, 50)]  // after 22 upgrades the base is 1, and the caps still hold
    public void StoreUpgradeCosts_LogOfCapacity_Clamped(int capacity, float logBase, int money, int energy)
    {
        Fresh();
        Store store = new Store();
        // The first row keeps the constructor's values, so it checks a new store's defaults.
        if (capacity != 6 || logBase != 6f)
        {
            store.Storage_Max_Vehicles = capacity;
            store.Storage_UpgradeLogar = logBase;
        }
        Assert.Equal((money, energy), (store.getStoreUpgradeMoneyValue(), store.getStoreUpgradeEnergyValue()));
    }

    [Fact]
    public void StoreUpgrade_NotAffordable_ButtonNotTappable_TapChangesNothing()
    {
        Vehicle v = GameWithVehicle();
        Run("tap StoreBannerPrefab", "tap Tab_Show_Upgrades");
        // The loop spends money on upgrades until the next one costs more than is left.
        while (U.UserMoney >= S.getStoreUpgradeMoneyValue())
            Run("tap UpgadeButton_Money");
        int money = U.UserMoney, capacity = S.Storage_Max_Vehicles;
        Assert.False(Tappable("UpgadeButton_Money"));
        Assert.False(Tappable("UpgadeButton_Energy"));
        // The buttons are tapped anyway, to show that tapping a disabled upgrade button changes
        // neither money nor capacity.
        Run("tap UpgadeButton_Money", "tap UpgadeButton_Energy");
        Assert.Equal((money, capacity), (U.UserMoney, S.Storage_Max_Vehicles));
    }

    [Fact]
    public void StoreName_Empty_BecomesStoreN()
    {
        NewGame();
        Store("");
        Assert.Equal("Store_1", S.StoreName);
        // A blank name still creates the store and still charges for it.
        Assert.Equal(9000, U.UserMoney);
    }

    [Fact]
    public void StoreName_Duplicate_GetsSuffixTyped_CreatingAgainMakesSecondStore()
    {
        NewGame();
        Store("Alpha");
        // The videos and conversions raise money to 29000, enough for a second store.
        Videos(2);
        Convert(3);
        // A second try with a taken name creates no store yet: it only puts "Alpha_2" in the name
        // field and waits for acceptance.
        Store("Alpha");
        Assert.Single(U.UserStores);
        Assert.Equal(29000, U.UserMoney);
        Assert.Equal("Alpha_2", Obj("StoreNameInput").GetComponent<UnityEngine.UI.InputField>().text);

        // Accepting creates the second store and charges 10000, taking money from 29000 to 19000.
        Run("tap AcceptNewStoreButton");
        Assert.Equal(new[] { "Alpha", "Alpha_2" }, U.UserStores.Select(s => s.StoreName));
        Assert.Equal(19000, U.UserMoney);
    }

    [Fact]
    public void StoreFull_OpensWarning_WhoseButtonLeadsToUpgradeTab()
    {
        FullStore();
        int money = U.UserMoney;
        Run("tap AddNewBuyableVehiclesButton", "tap btn_VehicleBuyButton");
        // The first vehicle for sale is kept, to check that a refused purchase leaves it on offer.
        Vehicle next = Controller.BuyableVehicles[0];
        string screen = Run("tap BuyWithMoneyButton");
        Assert.Contains("txt_TitleText \"Vehicle Storage Full\"", screen);
        Assert.Equal(6, S.StoreVehicles.Count);
        Assert.Contains(next, Controller.BuyableVehicles);
        Assert.Equal(money, U.UserMoney);

        Run("tap UpgradeButton");
        // One second lets the panel transitions finish before the panels' visibility is checked.
        Wait(1);
        Assert.False(Shown("StorageFullPanel/UpgradeButton") || Shown("NewVehiclePanel/AddNewBuyableVehiclesButton"));
        Assert.True(Shown("StorePanel") && Shown("StoreUpgradeList") && !Shown("StoreVehicleList"));
        // The store level still shows 6, the full capacity that set off the warning.
        Assert.Equal("6", Text("txt_StoreLevel"));
    }

    // ------------------------------------------------------------ vehicle rules

    static Vehicle MakeVehicle(float condition, int min = 1000, int max = 2000, float sellMin = 60, float sellMax = 600)
    {
        // A single part holding the whole 100 percent share makes the vehicle's condition equal to
        // that part's condition.
        Vehicle v = new Vehicle { SellPrice_Min = min, SellPrice_Max = max, SellTime_Min = sellMin, SellTime_Max = sellMax };
        VehiclePart part = new VehiclePart { VehiclePartProcentValue = 100 };
        part.VehiclePartCondition = condition;
        v.VehicleParts.Add(part);
        return v;
    }

    [Theory]
    [InlineData(0f, 1000)]
    [InlineData(1f, 2003)]
    [InlineData(0.25f, 1251)]  // 1250.75 rounds to the nearest
    public void SellPrice_SliderMapsOntoPriceRange(float slider, int price)
    {
        Fresh();
        // With a 1000 to 2003 range, a slider at 0.25 gives 1000 + 0.25 × 1003 = 1250.75, which
        // rounds to 1251.
        Vehicle v = MakeVehicle(100, 1000, 2003);
        Assert.Equal(price, v.CalculateSellPrice(slider));
        // CalculateSellPrice also stores its result in SellPrice.
        Assert.Equal(price, v.SellPrice);
    }

    [Theory]
    [InlineData(1000, 100f, 60)]     // full price share 0, perfect: below the minimum
    [InlineData(1500, 80f, 420)]     // (0.5 + 0.2) × 600
    [InlineData(21000, 100f, 6000)]  // 20 × 600 clamped to 10 × SellTime_Max
    public void SellTime_FromPriceAndCondition_Clamped(int sellPrice, float condition, double seconds)
    {
        Fresh();
        // The defaults give a 1000 to 2000 price range and 60 to 600 second sell times, which the
        // rows' arithmetic uses.
        Vehicle v = MakeVehicle(condition);
        v.SellPrice = sellPrice;
        // The last argument compares seconds to three decimal places.
        Assert.Equal(seconds, v.CalculateSellTimeSpan().TotalSeconds, 3);
    }

    [Theory]
    [InlineData(60f, 2)]       // 1 minute: below the minimum of 2
    [InlineData(1800f, 6)]     // 30 minutes / 5
    [InlineData(60000f, 100)]  // 1000 minutes / 5 = 200, clamped
    public void InstantSellEnergy_OnePerFiveMinutes_Clamped2To100(float sellSeconds, int energy)
    {
        Fresh();
        // Equal minimum and maximum sell times make the clamp fix the sell time at sellSeconds
        // whatever the price; 2000 is the top of the price range.
        Vehicle v = MakeVehicle(100, 1000, 2000, sellSeconds, sellSeconds);
        v.SellPrice = 2000;
        Assert.Equal(energy, v.getInstantSellEnergyValue());
    }

    [Theory]
    [InlineData(10, 2, 6)]
    [InlineData(20, 20, 50)]  // 60 capped
    [InlineData(10, 0, 0)]
    public void CompleteRepairEnergy_ThreePerDamagedPart_CappedAt50_NoneWhenPerfect(int parts, int damaged, int energy)
    {
        // NewGame is needed because CompleteRepair may award points, and the zero-energy row
        // checks that it awards none.
        NewGame();
        Vehicle v = new Vehicle();
        for (int i = 0; i < parts; i++)
        {
            // The shares are split evenly, so they add up to 100 however many parts there are.
            VehiclePart part = new VehiclePart { VehiclePartProcentValue = 100f / parts };
            part.VehiclePartCondition = i < damaged ? 50 : 100;
            v.VehicleParts.Add(part);
        }
        Assert.Equal(energy, v.getCompleteRepairEnergyValue());
        // Only the perfect vehicle is repaired here: its status must stay REMOVINGPARTS and no
        // points may be awarded.
        if (energy == 0)
        {
            v.VehicleStatus = Vehicle.vehicleStatus.REMOVINGPARTS;
            v.CompleteRepair();
            Assert.Equal(Vehicle.vehicleStatus.REMOVINGPARTS, v.VehicleStatus);
            Assert.Equal(0, U.UserPoints);
        }
    }

    [Theory]
    [InlineData(100f, 1f, 100f, 1f, 3)]     // perfect: the 3 s minimum
    [InlineData(60f, 1.1f, 50f, 1f, 22)]    // 40 × 1.1 × 0.5
    [InlineData(0f, 10f, 100f, 1f, 300)]    // 1000 clamped to 300
    [InlineData(0f, 10f, 100f, 1.5f, 450)]  // the vehicle's multiplier comes after the clamp
    public void PartTimers_DetachAndRepair_Clamped3To300_TimesVehicleMultiplier(float condition, float time, float share, float multiplier, double seconds)
    {
        Fresh();
        Vehicle v = new Vehicle { VehiclePartMultiplicator_Detach = multiplier, VehiclePartMultiplicator_Repair = multiplier };
        VehiclePart part = new VehiclePart { VehiclePartDetachTime = time, VehiclePartRepairTime = time, VehiclePartProcentValue = share };
        part.VehiclePartCondition = condition;
        v.VehicleParts.Add(part);
        // Detach and repair use the same time and multiplier, so one expected value serves both
        // timers.
        Assert.Equal(seconds, v.getVehiclePartDetachTimer(part).TotalSeconds, 3);
        Assert.Equal(seconds, v.getVehiclePartRepairTimer(part).TotalSeconds, 3);
    }

    // ------------------------------------------------------------ save and load

    [Fact]
    public void SaveAndLoad_RoundTrip_EverythingComesBack_SaleGoesOn()
    {
        NewGame();
        Store("Alpha");
        Vehicle v = BuyCheapest();
        VehiclePart removed = Worst(v);
        Run("tap StoreVehicleBannerPrefab", "tap Part_" + removed.VehiclePartType, "tap btn_VehiclePartDetachTimer");
        // Waiting for the detach timer lets the removed part finish detaching before the repair.
        Wait(v.getVehiclePartDetachTimer(removed).TotalSeconds);
        // The number of videos grows with the complete repair's energy cost, plus three.
        Videos(v.getCompleteRepairEnergyValue() / 5 + 3);
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap VehicleRepairButton");
        Convert(3);
        Assert.Equal(2, U.UserLevel);
        // The two private-life purchases are checked after loading, through UserPrivateLife[3]
        // being bought and UserPrivateLife[1] having been used once.
        Run("tap OpenInvitationsButton", "tap WatchVideoTicketsButton", "tap OpenPrivateLifeButton", "tap btn_PrivateLifeBuy 4", "tap btn_PrivateLifeBuy 2");
        // Typing 0 on the slider sells at the lowest price of the range.
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap VehicleSellButton", "type sb_VehicleSellPriceScrollbar 0", "tap SellButton");
        Assert.Equal(Vehicle.vehicleStatus.SELLING, v.VehicleStatus);
        var values = (U.UserMoney, U.UserPoints, U.UserLevel);
        int price = v.SellPrice;
        string deadline = v.Countdown_VehicleSellString;
        // The session is paused before Play.Start begins a new one, and ContinueGameButton then
        // loads what the first session left.
        Run("pause");

        Play.Start();
        string screen = Run("tap ContinueGameButton");
        // Single also asserts that the loaded store holds exactly one vehicle.
        Vehicle loaded = S.StoreVehicles.Single();
        Assert.Equal(values, (U.UserMoney, U.UserPoints, U.UserLevel));
        // Parts are compared in order as type, condition, status and worth.
        Assert.Equal(v.VehicleParts.Select(p => (p.VehiclePartType, p.VehiclePartCondition, p.VehiclePartStatus, p.VehiclePartWorth)),
            loaded.VehicleParts.Select(p => (p.VehiclePartType, p.VehiclePartCondition, p.VehiclePartStatus, p.VehiclePartWorth)));
        Assert.True(Controller.UserPrivateLife[3].Buyed);
        Assert.Equal(1, Controller.UserPrivateLife[1].Used);
        Assert.Equal((Vehicle.vehicleStatus.SELLING, price), (loaded.VehicleStatus, loaded.SellPrice));
        Assert.Contains("txt_SellingVehicles_Value \"1\"", screen);
        Assert.Equal(deadline, loaded.Countdown_VehicleSellString);

        // The deadline is real time; the first session's game clock ran ahead of it.
        double left = (loaded.Countdown_VehicleSell - UnbiasedTime.Instance.Now()).TotalSeconds;
        // The remaining time must be real and within the sell-time range; it is read from
        // UnbiasedTime rather than from the game clock.
        Assert.InRange(left, 10, 600);
        // Five seconds before the deadline the vehicle is still in the store; two seconds after
        // it, the vehicle is gone and its price has been paid.
        Wait(left - 5);
        Assert.Single(S.StoreVehicles);
        Wait(7);
        Assert.Empty(S.StoreVehicles);
        Assert.Equal(values.UserMoney + price, U.UserMoney);
    }

    // ------------------------------------------------------------ panels

    [Fact]
    public void Panel_ReversedMidSlide_GoesBackFromWhereItIs()
    {
        NewGame();
        Run("tap CloseTutorialPanel");
        // FindAny is used because the panel starts out hidden and off screen; its x position there
        // is kept as the resting point.
        Transform life = Host.FindAny("PrivateLifePanel").transform;
        float outside = life.localPosition.x;
        Host.Tap(Host.Find("OpenPrivateLifeButton"));
        Host.Step(0.3f);
        float midway = life.localPosition.x;
        // After 0.3 s the panel has left its outside position but has not yet reached -1.
        Assert.InRange(midway, outside + 1, -1);
        Host.KeyUp(KeyCode.Escape);
        Host.Step(0.2f);
        // After Escape, the panel moves back from its midway point toward outside, rather than
        // jumping there or finishing the open slide.
        Assert.InRange(life.localPosition.x, (midway + outside) / 2, midway);
    }

    // ------------------------------------------------------------ destroyed objects

    /// <summary>The handlers an event field of the type holds: static fields, or those of the owner.</summary>
    static IEnumerable<Delegate> Handlers(Type type, object owner)
    {
        // The walk up the base types stops at open generic types, whose field values cannot be
        // read; DeclaredOnly visits each field once, at the level that declares it.
        for (Type t = type; t != null && !t.ContainsGenericParameters; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | (owner == null ? BindingFlags.Static : BindingFlags.Instance)))
                if (f.GetValue(owner) is Delegate d)
                    foreach (Delegate h in d.GetInvocationList())
                        yield return h;
    }

    /// <summary>Handlers of destroyed objects still held by the game's events, its services' and its data's.</summary>
    static string[] Stale()
    {
        // FindObjectsOfType returns only active behaviours; stores, their vehicles and the
        // vehicles for sale are added because they hold events too.
        List<object> owners = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Cast<object>()
            .Concat(U.UserStores).Concat(U.UserStores.SelectMany(s => s.StoreVehicles)).Concat(Controller.BuyableVehicles).ToList();
        // ToList fills the parts list before AddRange, since owners cannot change while it is
        // still being enumerated.
        owners.AddRange(owners.OfType<Vehicle>().SelectMany(v => v.VehicleParts).ToList());
        // Static delegate fields of every type in the game's assembly are combined with the
        // instance fields of each owner.
        return typeof(GameController).Assembly.GetTypes().SelectMany(t => Handlers(t, null))
            .Concat(owners.SelectMany(o => Handlers(o.GetType(), o)))
            .Where(h => h.Target is UnityEngine.Object o && o == null)
            .Select(h => h.Target.GetType().Name + "." + h.Method.Name).ToArray();
    }

    [Fact]
    public void DestroyedObjects_ListsRebuiltOrSceneReloaded_KeepNoHandlers()
    {
        NewGame();
        Run("tap btn_TutorialActionButton");
        Store("Alpha");
        Run("tap btn_TutorialActionButton");
        Wait(2);
        Vehicle v = BuyCheapest();
        // These steps open tabs and panels and start a detach timer, so that handlers from many
        // kinds of objects are present when the check runs.
        Run("tap OpenPrivateLifeButton", "tap Tab_Show_Have", "tap Tab_Show_Able", "tap ClosePrivateLifePanel", "tap GPLoginButton");
        Run("tap StoreBannerPrefab", "tap StoreVehicleBannerPrefab", "tap Part_" + Worst(v).VehiclePartType, "tap btn_VehiclePartDetachTimer");
        Assert.Empty(Stale());

        // A scene change destroys every object of the scene; the user, its stores and the services stay.
        for (int i = 0; i < 2; i++)
        {
            // The scene is loaded twice, so objects created by the first reload are also destroyed
            // and checked.
            UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
            Wait(1);
        }
        Assert.Empty(Stale());
    }

    // ------------------------------------------------------------ gifts and ads

    [Fact]
    public void Gifts_OncePerDayForEachSender()
    {
        NewGame();
        Run("gift Bob", "dialog yes");
        // Each accepted gift adds 25 tickets.
        Assert.Equal(25, U.UserTickets);
        // A second gift from the same sender on the same day adds nothing and is logged as not
        // accepted.
        Run("gift Bob", "dialog yes");
        Assert.Equal(25, U.UserTickets);
        Assert.Contains("event GameStats/Gift/RequestNotAccepted", Analytics);
        // A different sender on the same day is still accepted.
        Run("gift Carol", "dialog yes");
        Assert.Equal(50, U.UserTickets);
        // Declining the dialog gives no tickets.
        Run("gift Dave", "dialog no");
        Assert.Equal(50, U.UserTickets);

        // The next day.
        Run("quit");
        Play.Start();
        // 86400 seconds is one day, after which Bob's gift is accepted again.
        Wait(86400);
        Run("tap ContinueGameButton", "gift Bob", "dialog yes");
        Assert.Equal(75, U.UserTickets);
    }

    [Theory]
    [InlineData(ShowResult.Skipped, "UnityAdsSkipped")]
    [InlineData(ShowResult.Failed, "UnityAdsFailed")]
    public void Ads_NotFinished_NoReward(ShowResult result, string outcome)
    {
        NewGame();
        // TestResult forces the outcome of every ad shown in this test.
        Advertisement.TestResult = result;
        // Starting at null makes Assert.False fail if the show-result event never fires.
        bool? finished = null;
        Advertising_UnityAds.OnUnityAdsShowResult += ok => finished = ok;
        Run("tap OpenInvitationsButton", "tap WatchVideoTicketsButton", "tap WatchVideoEnergyButton", "tap RewardedAdButton");
        Assert.Equal((0, 0), (U.UserTickets, U.UserEnergy));
        Assert.False(finished);
        Assert.Contains("event GameStats/Advertising/" + outcome, Analytics);
    }
}
