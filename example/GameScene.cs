/*
 * Builds the whole "Game" scene from code through the SceneKit helpers. Build first creates the
 * GameController, filled with vehicle templates and private-life items, and the service objects,
 * then a 1080 by 1920 canvas whose panels are built by one static method each, in a fixed order.
 * The MC_Game instance is passed down so that menu, accept and close buttons call its handlers.
 * Two results pass between builders: the HUD's tickets Text goes to the gifts controller, and the
 * tutorial's open button goes into the "Menu" bar. Reusable list entries are built without a
 * parent and turned into prefabs, which the lists keep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Game" scene: services, HUD, store list, every panel and the prefabs the lists clone.
/// Creation order is Awake order, so the GameController (User.currentUser) and the sound
/// controller (panels close with a sound in Awake) come first.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Runs once per scene load. Each part is created in the order written, and the later builders
    /// rely on objects made by the earlier ones.
    /// </summary>
    public static void Build()
    {
        // Unity finds objects by the "GameController" tag only if that tag exists in the project's
        // tag list.
        GameObject gcObject = new GameObject("GameController");
        gcObject.tag = "GameController";
        GameController gc = gcObject.AddComponent<GameController>();
        // The templates and items are set right after AddComponent and before Build returns.
        gc.VehicleTemplates = VehicleTemplates();
        gc.UserPrivateLife = PrivateLifeItems();

        new GameObject("CustomClassUpdate").AddComponent<CustomClassUpdate>();
        // The AudioSource is added before the SoundController, so the controller's Fill already
        // finds an AudioSource on its object.
        GameObject sound = new GameObject("SoundController");
        sound.AddComponent<AudioSource>();
        Fill(sound.AddComponent<SoundController>());
        new GameObject("Achievements").AddComponent<Achievements>();
        new GameObject("AdminTests").AddComponent<AdminTests>();
        // Both references are kept: the ads object is needed for the rewarded-ad button, and mc
        // for the handlers of nearly every panel.
        Advertising_UnityAds ads = new GameObject("Advertising").AddComponent<Advertising_UnityAds>();
        MC_Game mc = new GameObject("MC_Game").AddComponent<MC_Game>();

        // The canvas is portrait, 1080 by 1920. Every panel below is a child of it.
        Transform canvas = Obj("Canvas", null, 1080, 1920).transform;
        // Hud must run before Invitations, because it returns the tickets Text that the gifts
        // controller writes to.
        Text tickets = Hud(canvas, mc);
        // The HUD and store list come first among the canvas children, ahead of the panels and the
        // tutorial.
        StoreList(canvas);
        Stores(canvas, mc);
        Vehicles(canvas);
        Money(canvas);
        PrivateLifePanel(canvas, mc);
        Shop(canvas, mc);
        Invitations(canvas, mc, ads, tickets);
        Languages(canvas);
        // The tutorial looks for the objects to highlight under its parent, the canvas.
        TutorialController tutorial = Tutorial(canvas);
        // Transform.Find only matches the name "Menu" among the canvas's children, so renaming the
        // menu bar in Hud makes menu null here. The lambda captures tutorial and calls
        // OpenPanel(true) on each click.
        Btn("TutorialButton", canvas.Find("Menu"), () => tutorial.OpenPanel(true), "Tutorial");
    }

    // ---------------------------------------------------------------- inspector data

    static readonly VehiclePart.vehiclePartTypes[] PartTypes = (VehiclePart.vehiclePartTypes[])Enum.GetValues(typeof(VehiclePart.vehiclePartTypes));
    // Engine, Body, Electronics, Seats, Breaks, Radiator, WheelsRims, Exhaust, FuelTank, Battery: 100 in all.
    static readonly float[] PartShares = { 25, 20, 10, 8, 7, 6, 8, 5, 5, 6 };

    /// <summary>
    /// Five templates, in list order. Each gets the same ten-part layout and a max price of 1.6
    /// times its base price.
    /// </summary>
    static List<Vehicle> VehicleTemplates()
    {
        return new List<Vehicle>
        {
            Template(Vehicle.vehicleTypes.Hatchback, 6000, 5),
            Template(Vehicle.vehicleTypes.Sedan, 7000, 0),
            Template(Vehicle.vehicleTypes.Coupe, 8000, 8),
            Template(Vehicle.vehicleTypes.StationWagon, 7500, 0),
            Template(Vehicle.vehicleTypes.Pickup, 9000, 10),
        };
    }

    /// <summary>
    /// Derives a template from two numbers. Example: a Coupe with basePrice 8000 and energyPrice 8
    /// gets VehicleMaxPrice 8000 * 16 / 10 = 12800 and BuyableWithEnergy true. A Sedan with
    /// energyPrice 0 is not buyable with energy.
    /// </summary>
    static Vehicle Template(Vehicle.vehicleTypes type, int basePrice, int energyPrice)
    {
        Vehicle v = new Vehicle();
        v.VehicleType = type;
        v.BuyPrice = basePrice;
        // Integer arithmetic, multiplied before dividing. 7500 * 16 / 10 = 12000, and prices not
        // divisible by 10 lose the remainder.
        v.VehicleMaxPrice = basePrice * 16 / 10;
        // Sell times are the same for every template: from 60 to 600.
        v.SellTime_Min = 60;
        v.SellTime_Max = 600;
        v.BuyableWithEnergy = energyPrice > 0;
        v.EnergyBuyPrice = energyPrice;
        // PartShares is read by the same index as PartTypes. The enum must therefore have at most
        // ten values, or PartShares[i] throws. With fewer values the trailing shares go unused.
        for (int i = 0; i < PartTypes.Length; i++)
        {
            VehiclePart part = new VehiclePart();
            part.VehiclePartType = PartTypes[i];
            // The ten shares add up to 100, so they read as the part's percentage of the vehicle's
            // value.
            part.VehiclePartProcentValue = PartShares[i];
            // Detach and attach take 1 and repair takes 1.2, identical for every part of every
            // template.
            part.VehiclePartDetachTime = 1f;
            part.VehiclePartRepairTime = 1.2f;
            part.VehiclePartAttachTime = 1f;
            v.VehicleParts.Add(part);
        }
        return v;
    }

    /// <summary>
    /// Five items, one for each combination of type and price used here. The BUYORUSABLE boat is
    /// the only one with both a buy price and a use price.
    /// </summary>
    static List<PrivateLife> PrivateLifeItems()
    {
        return new List<PrivateLife>
        {
            Life("Apartment", PrivateLife.PLType.BUYABLE, "City Apartment", 5000, 0, 0),
            Life("Burger", PrivateLife.PLType.EATABLE, "Burger Menu", 0, 15, 0),
            Life("Gym", PrivateLife.PLType.USEABLE, "Gym Visit", 0, 0, 40),
            Life("Watch", PrivateLife.PLType.BUYABLE, "Gold Watch", 2500, 0, 0),
            Life("Boat", PrivateLife.PLType.BUYORUSABLE, "Motor Boat", 12000, 0, 300),
        };
    }

    /// <summary>
    /// Only the price that fits the type is non-zero in the calls above. Example: the Burger is
    /// EATABLE with buy 0, eat 15 and use 0.
    /// </summary>
    static PrivateLife Life(string name, PrivateLife.PLType type, string title, int buy, int eat, int use)
    {
        PrivateLife p = new PrivateLife();
        p.PrivateLifeName = name;
        p.PrivateLifeType = type;
        p.PrivateLifeTitle = title;
        // The description is the same string as the title. No item gets a separate description.
        p.PrivateLifeDescription = title;
        p.Price_Buy = buy;
        p.Price_Eat = eat;
        p.Price_Use = use;
        return p;
    }

    /// <summary>
    /// The highlight names must be the exact names of objects created under the canvas. Renaming a
    /// button in this file silently removes its highlight from the step.
    /// </summary>
    static TutorialStep Step(string name, string title, string description, int reward, params string[] highlight)
    {
        TutorialStep s = new TutorialStep();
        s.TutorialStepName = name;
        s.TutorialStepTitle = title;
        s.TutorialStepDescription = description;
        s.RewardEnergy = reward;
        s.ObjectNamesToHighlight = highlight;
        return s;
    }

    // ---------------------------------------------------------------- shapes

    static T Panel<T>(string name, Transform canvas) where T : Panels
    {
        // Every panel is 1000 by 1600 and a direct child of the canvas.
        return Add<T>(name, canvas, 1000, 1600);
    }

    /// <summary>
    /// The close button calls MC_Game.CloseAllPanels, so closing this panel also closes any others
    /// open at the time.
    /// </summary>
    static void CloseAll(Component panel, MC_Game mc)
    {
        // Component.name is the GameObject's name. Example: the panel "ShopPanel" gets the button
        // "CloseShopPanel".
        Btn("Close" + panel.name, panel.transform, mc.CloseAllPanels, "Close");
    }

    static void CloseOwn(Panels panel)
    {
        // Unlike CloseAll, this closes only this panel, through its own ClosePanel, and leaves the
        // rest open.
        Btn("Close" + panel.name, panel.transform, panel.ClosePanel, "Close");
    }

    static GameObject BackForButton(string name, Transform parent, string key)
    {
        // The button is given a null handler, so no click listener is wired here. Only the
        // GameObject is returned, for the panel's back or forward field.
        return Btn(name, parent, null, key).gameObject;
    }

    // ---------------------------------------------------------------- HUD and store list

    /// <summary>The HUD and the menu bar; returns the tickets text, which the gifts controller fills.</summary>
    static Text Hud(Transform canvas, MC_Game mc)
    {
        // The HUD strip is 1080 by 300 at the top level of the canvas.
        Transform hud = Obj("HUD", canvas, 1080, 300).transform;
        // UIC_UserMoney and UIC_UserEnergy read the Text of their first child.
        Fill(Add<UIC_UserMoney>("UserMoney", hud));
        Fill(Add<UIC_UserEnergy>("UserEnergy", hud));
        // The tickets text sits under its own "UserTickets" holder, with no controller of its own.
        // Its value comes from the gifts controller in Invitations.
        Text tickets = Add<Text>("TicketsValue", Obj("UserTickets", hud).transform);
        // Shows zero until the gifts controller sets a count.
        tickets.text = "0";
        Fill(Add<UIC_UserLevel>("UserLevel", hud));
        Btn<UIC_EnergyConvertButton>("EnergyConvertButton", hud, "ConvertEnergy");
        // One object carries both the click handler bound to mc.GPLoginClicked and the
        // UIC_GPSLoginButton component.
        Btn("GPLoginButton", hud, mc.GPLoginClicked, "SignIn").gameObject.AddComponent<UIC_GPSLoginButton>();
        Fill(Btn<UIC_ChangeLanguageButton>("ChangeLanguageButton", hud));

        // The bar must keep the name "Menu", because Build looks it up by that name to add the
        // tutorial button.
        Transform menu = Obj("Menu", canvas, 1080, 150).transform;
        // The names of these five buttons are also used as highlight targets in the tutorial
        // steps.
        Btn("BuyNewStoreButton", menu, mc.BuyNewStoreClicked, "NewStore");
        Btn("OpenShopButton", menu, mc.OpenShopClicked, "Shop");
        Btn("OpenInvitationsButton", menu, mc.OpenInvitationClicked, "Invitations");
        Btn("OpenPrivateLifeButton", menu, mc.OpenPrivateLifePanel, "PrivateLife");
        Btn("ExitGameButton", menu, mc.ExitGame, "Exit");
        return tickets;
    }

    /// <summary>
    /// Builds the list of stores. The placeholder is a 480 by 300 rect inside the container, the
    /// size of the banner prefab.
    /// </summary>
    static void StoreList(Transform canvas)
    {
        P_StoreList list = Add<P_StoreList>("StoreList", canvas, 1000, 1400);
        list.StoreListContainer = Rect("StoreListContainer", list.transform, 1000, 1400);
        list.StoreBannerPlaceholder = Rect("StoreBannerPlaceholder", list.StoreListContainer, 480, 300);

        // A null parent keeps the banner out of the canvas. It only serves as the source for the
        // prefab.
        UIC_StoreBanner banner = Add<UIC_StoreBanner>("StoreBannerPrefab", null, 480, 300);
        banner.gameObject.AddComponent<Image>();
        Fill(banner);
        // Image is added before Fill, and the prefab is made after it, so the prefab holds the
        // filled banner.
        list.StoreBannerPrefab = Prefab(banner.gameObject);
    }

    // ---------------------------------------------------------------- stores

    static void Stores(Transform canvas, MC_Game mc)
    {
        // Builds the new-store panel, the store panel with its two tab views, and the storage-full
        // warning.
        P_NewStore newStore = Panel<P_NewStore>("NewStorePanel", canvas);
        Label(newStore.transform, "NewStoreTitle", "Title");
        // The input gets a Text child as its textComponent, and the panel gets the input object.
        InputField input = Add<InputField>("StoreNameInput", newStore.transform, 600, 100);
        input.textComponent = Add<Text>("Text", input.transform);
        newStore.StoreNameInput = input.gameObject;
        Fill(newStore);
        // The lambda passes the input's Text component, not a string. The handler therefore reads
        // whatever text it holds at click time.
        Btn("AcceptNewStoreButton", newStore.transform, () => mc.BuyNewStoreCreationAcceptClicked(input.textComponent), "Accept");
        CloseAll(newStore, mc);

        // The back and forward buttons are assigned before Fill(store).
        P_StoreData store = Panel<P_StoreData>("StorePanel", canvas);
        store.StoreBackButton = BackForButton("StoreBackButton", store.transform, "Back");
        store.StoreForButton = BackForButton("StoreForButton", store.transform, "Forward");
        Fill(store);
        // The scroll view hears a store opening before the tabs do, so the first tab shows at once.
        P_StoreScrollViewController views = Add<P_StoreScrollViewController>("StoreViews", store.transform);
        P_StorePanelTabController tabs = Add<P_StorePanelTabController>("StoreTabs", store.transform);
        // The tab buttons get no listener here, only references on the tab controller.
        tabs.Tab_Show_Vehicles = Btn("Tab_Show_Vehicles", tabs.transform, null, "TabVehicles");
        tabs.Tab_Show_Upgrades = Btn("Tab_Show_Upgrades", tabs.transform, null, "TabUpgrades");

        // Both tab views are children of the scroll view controller. The vehicle list is tagged
        // "VehicleDataList" and the upgrade list "UpgradeDataList", so each can be found by tag.
        P_StoreVehicleList vehicles = Add<P_StoreVehicleList>("StoreVehicleList", views.transform, 1000, 1200);
        vehicles.gameObject.tag = "VehicleDataList";
        vehicles.DataListContainer = Rect("StoreVehicleContainer", vehicles.transform, 1000, 1200);
        // The 470 by 240 placeholder matches the size of the store vehicle banner prefab.
        vehicles.VehicleBannerPlaceholder = Rect("StoreVehiclePlaceholder", vehicles.DataListContainer, 470, 240);
        vehicles.VehicleBannerPrefab = StoreVehicleBannerPrefab();
        Btn("BuyNewCarsButton", vehicles.transform, mc.BuyNewCarsButtonClicked, "BuyNewCars");

        UIC_Upgrade_Storage upgrade = Add<UIC_Upgrade_Storage>("StoreUpgradeList", views.transform, 1000, 1200);
        upgrade.gameObject.tag = "UpgradeDataList";
        Label(upgrade.transform, "StorageLevel");
        // The lines after Fill read the upgrade component's button and text fields. They have to
        // stay after Fill, or those fields are read before it runs.
        Fill(upgrade);
        Label(upgrade.UpgadeButton_Money.transform, "UpgradeWithMoney");
        Label(upgrade.UpgadeButton_Energy.transform, "UpgradeWithEnergy");
        Nest(upgrade.UpgadeButton_Money, upgrade.txt_StoreLevelUpgrade_Money);
        Nest(upgrade.UpgadeButton_Energy, upgrade.txt_StoreLevelUpgrade_Energy);
        CloseAll(store, mc);

        // The warning panel closes itself, not all panels, so whatever panel lies under it stays
        // open.
        P_StorageFullWarning full = Panel<P_StorageFullWarning>("StorageFullPanel", canvas);
        Fill(full);
        Label(full.UpgradeButton.transform, "UpgradeStorage");
        CloseOwn(full);
    }

    /// <summary>
    /// Built without a parent, like the store banner. The working and selling status objects each
    /// get their text fields through Nest before the prefab is made.
    /// </summary>
    static GameObject StoreVehicleBannerPrefab()
    {
        UIC_StoreVehicleBanner banner = Add<UIC_StoreVehicleBanner>("StoreVehicleBannerPrefab", null, 470, 240);
        banner.gameObject.AddComponent<Image>();
        Fill(banner);
        Nest(banner.SB_GO_WorkingStatus, banner.txt_VehicleWorkType, banner.txt_VehicleWorkTimer);
        Nest(banner.SB_GO_SellingStatus, banner.txt_VehicleSellTimer);
        Label(banner.SB_GO_SellingStatus.transform, "Selling");
        Label(banner.VehicleFreeInfo.transform, "Free");
        return Prefab(banner.gameObject);
    }

    // ---------------------------------------------------------------- vehicles

    static void Vehicles(Transform canvas)
    {
        // The buyable list.
        P_NewVehicle newVehicle = Panel<P_NewVehicle>("NewVehiclePanel", canvas);
        // The panel lists vehicles that can be bought.
        Label(newVehicle.transform, "BuyableVehicles", "Title");
        P_StoreList_Vehicles buyable = Add<P_StoreList_Vehicles>("BuyableVehicleList", newVehicle.transform, 1000, 1200);
        buyable.VehicleListContainer = Rect("BuyableVehicleContainer", buyable.transform, 1000, 1200);
        buyable.VehicleBannerPlaceholder = Rect("BuyableVehiclePlaceholder", buyable.VehicleListContainer, 480, 300);
        buyable.VehicleBannerPrefab = VehicleBannerPrefab();
        // The timer is a prefab of its own, the same size as the list. The list keeps it next to
        // the banner prefab.
        UIC_NewBuyableVehiclesTimer timer = Add<UIC_NewBuyableVehiclesTimer>("NewBuyableVehiclesTimer", null, 1000, 1200);
        Label(timer.transform, "NewVehiclesSoon");
        Fill(timer);
        buyable.NewBuyableVehicleTimerPrefab = Prefab(timer.gameObject);
        Btn<UIC_AddNewBuyableVehicles>("AddNewBuyableVehiclesButton", newVehicle.transform, "AddNewVehicles");
        CloseOwn(newVehicle);

        // One buyable vehicle.
        P_BuyableVehicleData offer = Panel<P_BuyableVehicleData>("BuyableVehiclePanel", canvas);
        // Builds the panel for one buyable vehicle.
        offer.VehicleBackButton = BackForButton("BuyableBackButton", offer.transform, "Back");
        offer.VehicleForButton = BackForButton("BuyableForButton", offer.transform, "Forward");
        P_BuyableVehicleDataVisualizer offerView = Add<P_BuyableVehicleDataVisualizer>("BuyableVehicleView", offer.transform);
        // Each buy button also gets a Text child before it is stored on the visualizer.
        offerView.BuyWithMoneyButton = BuyButton<UIC_BuyVehicleMoneyButton>("BuyWithMoneyButton", offerView.transform, "BuyWithMoney");
        offerView.BuyWithEnergyButton = BuyButton<UIC_BuyVehicleEnergyButton>("BuyWithEnergyButton", offerView.transform, "BuyWithEnergy");
        Fill(offerView);
        // The panel's name text is the one the visualizer holds, so both write to the same Text.
        offer.txt_VehicleName = offerView.txt_VehicleName;
        // One part visualizer for each part type, named "PartInfo_" plus the type. Its VPartType
        // is set before Fill.
        foreach (VehiclePart.vehiclePartTypes type in PartTypes)
        {
            P_VehiclePartVisualizer part = Add<P_VehiclePartVisualizer>("PartInfo_" + type, offerView.transform);
            part.VPartType = type;
            Fill(part);
        }
        CloseOwn(offer);

        // One vehicle of the store.
        P_VehicleData vehicle = Panel<P_VehicleData>("VehiclePanel", canvas);
        vehicle.VehicleBackButton = BackForButton("VehicleBackButton", vehicle.transform, "Back");
        vehicle.VehicleForButton = BackForButton("VehicleForButton", vehicle.transform, "Forward");
        P_VehicleDataVisualizer view = Add<P_VehicleDataVisualizer>("VehicleView", vehicle.transform);
        Fill(view);
        vehicle.txt_VehicleName = view.txt_VehicleName;
        Fill(Add<P_VehiclePartDataVisualizer>("VehicleConditionView", vehicle.transform));

        // Ten part tiles of 190 by 120 go into a 1000 by 500 area, one per enum value.
        Transform tiles = Obj("PartTiles", vehicle.transform, 1000, 500).transform;
        foreach (VehiclePart.vehiclePartTypes type in PartTypes)
        {
            // Each tile is both the Image and the Button of its part. The attached banner gets the
            // name and condition texts, the detached banner only the name.
            GameObject tileObject = Obj("Part_" + type, tiles, 190, 120);
            tileObject.AddComponent<Image>();
            P_VehicleDataPartVisualizer tile = tileObject.AddComponent<P_VehicleDataPartVisualizer>();
            tile.VPartType = type;
            tile.VehiclePartButton = tileObject.AddComponent<Button>();
            Fill(tile);
            Nest(tile.AttachedBanner, tile.AttachedVehiclePartName, tile.VehiclePartCondition);
            Nest(tile.DetachedBanner, tile.DetachedVehiclePartName);
        }

        // Builds the detach, repair and instant-repair window, then the sell button, the
        // complete-repair block, the sell windows and the attach window, all children of the
        // vehicle panel.
        PartWindow(vehicle.transform);
        // Built with no handler and only a Text child. UIC_VehicleSellButton is added to the same
        // object afterwards.
        Button sell = Btn("VehicleSellButton", vehicle.transform);
        Add<Text>("Text", sell.transform);
        sell.gameObject.AddComponent<UIC_VehicleSellButton>();
        UIC_VehicleCompleteRepair repair = Add<UIC_VehicleCompleteRepair>("CompleteRepair", vehicle.transform);
        Fill(repair);
        Nest(repair.VehicleRepairButton, repair.VehicleRepairButtonText, repair.VehicleCompleteRepairCost);
        SellWindows(vehicle.transform);
        P_VehiclePartAttachWindow attach = Add<P_VehiclePartAttachWindow>("PartAttachWindow", vehicle.transform);
        attach.Container = Obj("PartAttachContainer", attach.transform);
        CloseOwn(vehicle);

        // The part panel has no custom wiring: Fill, then its own close button.
        P_VehiclePartData partData = Panel<P_VehiclePartData>("VehiclePartPanel", canvas);
        Fill(partData);
        CloseOwn(partData);
    }

    /// <summary>
    /// Returns the GameObject, not the component of type T, because the visualizer fields it fills
    /// hold GameObjects.
    /// </summary>
    static GameObject BuyButton<T>(string name, Transform parent, string key) where T : Component
    {
        T button = Btn<T>(name, parent, key);
        Add<Text>("Text", button.transform);
        return button.gameObject;
    }

    /// <summary>
    /// Built without a parent. The buy button is labeled "Details", because in the list it opens
    /// the vehicle's offer panel.
    /// </summary>
    static GameObject VehicleBannerPrefab()
    {
        UIC_VehicleBanner banner = Add<UIC_VehicleBanner>("VehicleBannerPrefab", null, 480, 300);
        banner.gameObject.AddComponent<Image>();
        Fill(banner);
        Label(banner.btn_VehicleBuyButton.transform, "Details");
        return Prefab(banner.gameObject);
    }

    /// <summary>
    /// Fill gets the container as a second argument. The Nest and Label calls after it all use
    /// fields of the window, so they come after Fill.
    /// </summary>
    static void PartWindow(Transform parent)
    {
        P_VehiclePartDetachWindow w = Add<P_VehiclePartDetachWindow>("PartWindow", parent);
        w.Container = Obj("PartWindowContainer", w.transform, 1000, 500);
        Fill(w, w.Container.transform);
        Nest(w.VehiclePartDetachField, w.btn_VehiclePartDetachTimer);
        Nest(w.btn_VehiclePartDetachTimer, w.txt_VehiclePartDetachTimer);
        Nest(w.VehiclePartRemovingStarted, w.txt_VehiclePartRemovingStartedTimer);
        Nest(w.VehiclePartRepairField, w.btn_VehiclePartRepairTimer);
        Nest(w.btn_VehiclePartRepairTimer, w.txt_VehiclePartRepairTimer);
        Nest(w.VehiclePartReparingStarted, w.txt_VehiclePartRepairingStartedTimer);
        Nest(w.VehiclePartInstantRepairField, w.btn_VehiclePartInstantRepair);
        Nest(w.btn_VehiclePartInstantRepair, w.txt_VehiclePartInstantRepairCost);
        Label(w.btn_VehiclePartDetachTimer.transform, "RemovePart");
        Label(w.VehiclePartRemovingStarted.transform, "RemovingPart");
        Label(w.btn_VehiclePartRepairTimer.transform, "RepairPart");
        Label(w.VehiclePartReparingStarted.transform, "RepairingPart");
        Label(w.btn_VehiclePartInstantRepair.transform, "InstantRepair");
        Label(w.VehiclePartFullRepairedField.transform, "FullyRepaired");
    }

    /// <summary>
    /// Builds two windows: one to start a sale, one to show the running sale's timer.
    /// </summary>
    static void SellWindows(Transform parent)
    {
        P_SellVehicleWindow sell = Add<P_SellVehicleWindow>("SellWindow", parent);
        sell.Container = Obj("SellWindowContainer", sell.transform, 1000, 500);
        Fill(sell, sell.Container.transform);
        // A click on Sell also calls DisableContainer, which closes the window once the sale
        // starts.
        sell.SellButton.onClick.AddPersistentListener(sell.DisableContainer);
        Label(sell.SellButton.transform, "StartSelling");
        Label(sell.InstantSellButton.transform, "InstantSell");
        Nest(sell.InstantSellButton, sell.txt_VehicleInstantSellEnergyValue);

        P_SellVehicleTimerWindow timer = Add<P_SellVehicleTimerWindow>("SellTimerWindow", parent);
        timer.Container = Obj("SellTimerContainer", timer.transform, 1000, 500);
        // The timer's instant-sell button is set before Fill, in contrast to the sell window,
        // where Fill provides both buttons.
        timer.InstantSellButton = Btn("TimerInstantSellButton", timer.Container.transform, null, "InstantSell");
        Label(timer.Container.transform, "Selling");
        Fill(timer, timer.Container.transform);
        Label(timer.CancelSellButton.transform, "CancelSelling");
        Nest(timer.InstantSellButton, timer.txt_InstantSellCost);
    }

    // ---------------------------------------------------------------- money and energy

    static void Money(Transform canvas)
    {
        // This panel closes through its own CloseNoMoneyEnergyPanel, not through CloseOwn or
        // CloseAll.
        P_NoMoneyEnergy none = Panel<P_NoMoneyEnergy>("NoMoneyEnergyPanel", canvas);
        Fill(none);
        Nest(none.MoneyField, none.MoneyValue);
        Nest(none.EnergyField, none.EnergyValue);
        Nest(none.TicketsField, none.TicketValue);
        // A second convert-energy button, with its own name so it is not confused with the HUD's
        // EnergyConvertButton.
        Btn<UIC_EnergyConvertButton>("NoMoneyEnergyConvertButton", none.transform, "ConvertEnergy");
        Btn("CloseNoMoneyEnergyPanel", none.transform, none.CloseNoMoneyEnergyPanel, "Close");

        P_EnergyToMoneyConverter convert = Panel<P_EnergyToMoneyConverter>("EnergyConverterPanel", canvas);
        Label(convert.transform, "ConvertEnergy", "Title");
        Fill(convert);
        // The four offers are set up in the same way, each button getting an energy text and a
        // money text.
        Nest(convert.ConvertButton1, convert.txt_ConvertEnergyValue1, convert.txt_ConvertedMoneyValue1);
        Nest(convert.ConvertButton2, convert.txt_ConvertEnergyValue2, convert.txt_ConvertedMoneyValue2);
        Nest(convert.ConvertButton3, convert.txt_ConvertEnergyValue3, convert.txt_ConvertedMoneyValue3);
        Nest(convert.ConvertButton4, convert.txt_ConvertEnergyValue4, convert.txt_ConvertedMoneyValue4);
        CloseOwn(convert);
    }

    // ---------------------------------------------------------------- private life

    static void PrivateLifePanel(Transform canvas, MC_Game mc)
    {
        // Builds the private-life panel: two tab views, one shared banner prefab, and a close-all
        // button.
        P_PrivateLifeData panel = Panel<P_PrivateLifeData>("PrivateLifePanel", canvas);
        Label(panel.transform, "PrivateLife", "Title");
        // As in the store panel, the views hear the opening before the tabs.
        P_PrivateLifeScrollViewController views = Add<P_PrivateLifeScrollViewController>("PrivateLifeViews", panel.transform);
        P_PrivateLifePanelTabController tabs = Add<P_PrivateLifePanelTabController>("PrivateLifeTabs", panel.transform);
        tabs.Tab_Show_Able = Btn("Tab_Show_Able", tabs.transform, null, "TabAble");
        tabs.Tab_Show_Have = Btn("Tab_Show_Have", tabs.transform, null, "TabHave");

        // Banner of 980 by 200, matching both placeholders below.
        UIC_PrivateLifeBanner banner = Add<UIC_PrivateLifeBanner>("PrivateLifeBannerPrefab", null, 980, 200);
        Fill(banner);
        Nest(banner.btn_PrivateLifeBuy, banner.txt_PrivateLifeButtonText);
        // Both lists keep this one prefab object.
        GameObject prefab = Prefab(banner.gameObject);

        P_PrivateLifeAbleList able = Add<P_PrivateLifeAbleList>("ListView_Able", views.transform, 1000, 1200);
        able.DataListContainer = Rect("AbleContainer", able.transform, 1000, 1200);
        able.PrivateLifeBannerPlaceholder = Rect("AblePlaceholder", able.DataListContainer, 980, 200);
        able.PrivateLifeBannerPrefab = prefab;
        P_PrivateLifeHaveList have = Add<P_PrivateLifeHaveList>("ListView_Have", views.transform, 1000, 1200);
        have.DataListContainer = Rect("HaveContainer", have.transform, 1000, 1200);
        have.PrivateLifeBannerPlaceholder = Rect("HavePlaceholder", have.DataListContainer, 980, 200);
        have.PrivateLifeBannerPrefab = prefab;
        // The scroll view controller gets the two list objects as its views.
        views.ListView_Able = able.gameObject;
        views.ListView_Have = have.gameObject;
        CloseAll(panel, mc);
    }

    // ---------------------------------------------------------------- tutorial

    static TutorialController Tutorial(Transform canvas)
    {
        // Called last in Build, once every object the steps highlight exists under the canvas.
        TutorialController tutorial = Panel<TutorialController>("TutorialPanel", canvas);
        Label(tutorial.transform, "Tutorial", "Title");
        tutorial.TutorialStepsContainer = Obj("TutorialSteps", tutorial.transform, 1000, 1200);
        tutorial.TutorialStepPlaceholder = Rect("TutorialStepPlaceholder", tutorial.TutorialStepsContainer.transform, 1000, 150);

        UIC_TutorialStepBanner banner = Add<UIC_TutorialStepBanner>("TutorialStepPrefab", null, 1000, 150);
        Fill(banner);
        Nest(banner.btn_TutorialActionButton, banner.txt_TutorialActionButton);
        tutorial.TutorialStepPrefab = Prefab(banner.gameObject);

        // Eight steps in this order, with rewards adding up to 50 energy: six of 5 and two of 10.
        tutorial.TutorialSteps = new List<TutorialStep>
        {
            Step("FirstStore", "Your first store", "Open a store for your vehicles.", 5, "BuyNewStoreButton", "AcceptNewStoreButton"),
            Step("FirstVehicle", "Your first vehicle", "Open your store and buy a vehicle.", 5, "StoreBannerPrefab", "BuyNewCarsButton", "BuyWithMoneyButton"),
            Step("FirstVehiclePartRemove", "Remove a part", "Open a vehicle, pick a worn part and remove it.", 5, "StoreVehicleBannerPrefab", "btn_VehiclePartDetachTimer"),
            Step("FirstVehiclePartRepair", "Repair a part", "Pick the removed part and repair it.", 5, "btn_VehiclePartRepairTimer"),
            Step("FirstVehicleSell", "Sell a vehicle", "Set a price and sell a vehicle.", 10, "VehicleSellButton", "SellButton"),
            Step("ConnectWithGoogle", "Sign in", "Sign in to Google Play.", 10, "GPLoginButton"),
            Step("CollectTickets", "Daily bonus", "Collect tickets from a daily bonus box.", 5, "OpenInvitationsButton", "CollectBonus_5Min"),
            Step("OpenTicketCards", "Tire cards", "Spend a ticket on a tire card.", 5, "OpenInvitationsButton", "TireCard1"),
        };
        // The tutorial closes only itself and is returned to Build, where the "TutorialButton" in
        // the menu opens it.
        CloseOwn(tutorial);
        return tutorial;
    }

    // ---------------------------------------------------------------- shop, invitations, languages

    static void Shop(Transform canvas, MC_Game mc)
    {
        // Builds the shop panel with five energy packs and the panel shown when Google Play is not
        // connected.
        P_Shop shop = Panel<P_Shop>("ShopPanel", canvas);
        Label(shop.transform, "Shop", "Title");
        UIC_ShopController items = Add<UIC_ShopController>("ShopItems", shop.transform);
        Fill(items);
        // For each product, the visible button, its price text and its invisible buy button are
        // wired the same way.
        Pack(items.btn_VisibleBuyProduct_1, items.txt_Product_1_value, items.btn_inVisibleBuyProduct_1, "EnergyPack1");
        Pack(items.btn_VisibleBuyProduct_2, items.txt_Product_2_value, items.btn_inVisibleBuyProduct_2, "EnergyPack2");
        Pack(items.btn_VisibleBuyProduct_3, items.txt_Product_3_value, items.btn_inVisibleBuyProduct_3, "EnergyPack3");
        Pack(items.btn_VisibleBuyProduct_4, items.txt_Product_4_value, items.btn_inVisibleBuyProduct_4, "EnergyPack4");
        Pack(items.btn_VisibleBuyProduct_5, items.txt_Product_5_value, items.btn_inVisibleBuyProduct_5, "EnergyPack5");
        CloseAll(shop, mc);

        P_NoGooglePlayConnection noConnection = Panel<P_NoGooglePlayConnection>("NoGooglePlayPanel", canvas);
        Label(noConnection.transform, "NoConnection", "Title");
        Fill(noConnection);
        Label(noConnection.ConnectButton.transform, "SignIn");
        CloseOwn(noConnection);
    }

    /// <summary>
    /// Labels the visible button with the pack's key, then passes it to Nest with its price text
    /// and buy button.
    /// </summary>
    static void Pack(Button visible, Text price, Button buy, string key)
    {
        Label(visible.transform, key);
        Nest(visible, price, buy);
    }

    /// <summary>
    /// Builds the invitations panel: the tire-card mini game, quest status, ticket gifts, three
    /// daily bonus boxes and three ad buttons.
    /// </summary>
    static void Invitations(Transform canvas, MC_Game mc, Advertising_UnityAds ads, Text tickets)
    {
        P_Invitations panel = Panel<P_Invitations>("InvitationsPanel", canvas);
        Label(panel.transform, "Invitations", "Title");

        UIC_MiniGameController miniGame = Add<UIC_MiniGameController>("MiniGame", panel.transform);
        miniGame.SelectQuestContainer = Obj("SelectQuestContainer", miniGame.transform);
        // The quest button lives in its own container and calls the mini game's OpenQuestUI.
        miniGame.SelectQuestButton = Btn("SelectQuestButton", miniGame.SelectQuestContainer.transform, miniGame.OpenQuestUI, "SelectQuest");
        // Runs from 1 to 4 and creates "TireCard1" to "TireCard4". The tutorial highlights
        // "TireCard1".
        for (int i = 1; i <= 4; i++)
        {
            UIC_TireCard card = Btn<UIC_TireCard>("TireCard" + i, miniGame.transform);
            Fill(card);
        }
        Fill(Add<UIC_QuestStatusController>("QuestStatus", panel.transform));

        // The gifts controller writes to the HUD's tickets text, so the count shows outside this
        // panel too.
        UIC_GPGifts_Controller gifts = Add<UIC_GPGifts_Controller>("Gifts", panel.transform);
        gifts.txt_TicketCount = tickets;
        Fill(gifts);
        Btn("SendTicketButton", gifts.transform, gifts.SendTicket, "SendTickets");
        Btn("RequestTicketButton", gifts.transform, gifts.RequestTicket, "RequestTickets");

        // The boxes wait 300, 1800 and 3600 seconds, that is 5, 30 and 60 minutes, and give 5, 15
        // and 30 tickets. "CollectBonus_5Min" is a tutorial target.
        Transform bonus = Obj("DailyBonus", panel.transform).transform;
        BonusBox(bonus, "5Min", 300, 5);
        BonusBox(bonus, "30Min", 1800, 15);
        BonusBox(bonus, "60Min", 3600, 30);

        // WatchAdButton is the Button on the object itself, which Btn<T> must have created for
        // GetComponent to find it.
        UIC_UnityAdsButton ticketVideo = Btn<UIC_UnityAdsButton>("WatchVideoTicketsButton", panel.transform);
        ticketVideo.WatchAdButton = ticketVideo.GetComponent<Button>();
        Fill(ticketVideo);
        UIC_UnityAdsEnergyButton energyVideo = Btn<UIC_UnityAdsEnergyButton>("WatchVideoEnergyButton", panel.transform);
        energyVideo.WatchAdButton = energyVideo.GetComponent<Button>();
        Fill(energyVideo);
        // Shows a rewarded ad through the Advertising object created in Build.
        Btn("RewardedAdButton", panel.transform, ads.ShowRewardedAd, "RewardedAd");
        CloseAll(panel, mc);
    }

    /// <summary>
    /// Sets the wait and the reward before Fill. The collect button is named "CollectBonus_" plus
    /// the suffix.
    /// </summary>
    static void BonusBox(Transform parent, string name, int seconds, int tickets)
    {
        UIC_DailyBonusDayBox box = Add<UIC_DailyBonusDayBox>("DailyBonus_" + name, parent);
        box.SecondsToNextBonus = seconds;
        box.BonusTickets = tickets;
        box.CollectButton = Btn("CollectBonus_" + name, box.transform, null, "Collect");
        Fill(box);
    }

    /// <summary>
    /// Creates one language box for each value of languageType, in enum order.
    /// </summary>
    static void Languages(Transform canvas)
    {
        P_LanguagePanel panel = Panel<P_LanguagePanel>("LanguagePanel", canvas);
        Label(panel.transform, "Languages", "Title");
        foreach (UIC_LanguageBox.languageType language in Enum.GetValues(typeof(UIC_LanguageBox.languageType)))
        {
            // The object name takes the display name from XLocalization for the enum value's text.
            GameObject boxObject = Obj("Language_" + XLocalization.getLanguageName(language.ToString()), panel.transform, 300, 100);
            boxObject.AddComponent<Image>();
            UIC_LanguageBox box = boxObject.AddComponent<UIC_LanguageBox>();
            box.LanguageType = language;
            Fill(box);
        }
        CloseOwn(panel);
    }
}
