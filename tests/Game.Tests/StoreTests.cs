using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Boots a fresh profile and registers the store menu. The tests built on it start from that
    /// profile's 25 gems and 10 energy units.
    /// </summary>
    static GameManager BootWithStore()
    {
        GameManager game = BootTests.BootFresh();
        MenuFixtures.RegisterStore();
        return game;
    }

    [Fact]
    public void FightsSpendEnergyUntilItRunsOutThenItRefillsOverTime()
    {
        GameManager game = BootWithStore();
        MenuFixtures.RegisterPopup("Out Of Energy Popup", typeof(OutOfChickenPopUp), typeof(PopUpAnimation));
        // All ten units of a full bar are spent silently, so no popup may be open yet.
        for (int i = 0; i < 10; i++)
        {
            Assert.True(EnergySystemManager.SpendOrWarn(false));
        }
        Assert.Null(MenuFixtures.OpenPopupName());

        // The eleventh spend fails, because the bar is at zero, and it opens the out-of-energy
        // popup instead.
        Assert.False(EnergySystemManager.SpendOrWarn(false));

        Assert.Equal(0, game.gameLoader.GameData.energy_system_units);
        Assert.Equal("Out Of Energy Popup", MenuFixtures.OpenPopupName());
        // Moves the last use 2.5 × 1800 = 4500 s into the past. The expected result is 2 units,
        // which means only whole 1800 s intervals are refilled and the half interval is dropped.
        game.gameLoader.GameData.energy_system_LastUse = DateTime.UtcNow.AddSeconds(-2.5 * 1800);
        // One engine step gives the energy manager a chance to apply the refill.
        EngineHost.Step(MenuFixtures.Dt);
        Assert.Equal(2, game.gameLoader.GameData.energy_system_units);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BuyingEnergyWithGemsFillsItUpAndCostsTheConfiguredGems()
    {
        GameManager game = BootWithStore();
        MenuFixtures.RegisterPopup("Buy Chicken Popup", typeof(OutOfChickenPopUp), typeof(PopUpAnimation));
        // Empties the bar and stamps the use as now, so no refill can add units while the popup is
        // checked.
        game.gameLoader.GameData.energy_system_units = 0;
        game.gameLoader.GameData.energy_system_LastUse = DateTime.UtcNow;
        PopUpManager.Instance.LoadPopUp("Buy Chicken Popup");
        // One step lets the popup load before its counter is read.
        EngineHost.Step(MenuFixtures.Dt);
        OutOfChickenPopUp popup = (OutOfChickenPopUp)MenuFixtures.OpenPopup();
        Assert.Equal("0/10", popup.chickenCounter.text);

        popup.Purchase();

        Assert.Equal(10, game.gameLoader.GameData.energy_system_units);
        // Filling the bar took 10 gems from the starting 25.
        Assert.Equal(15, game.gameLoader.GameData.currentHardCurrency);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SpendingMoreGemsThanOwnedAsksToBuyGemsAndYesOpensTheGemStore()
    {
        GameManager game = BootWithStore();
        bool spent = false;

        // Asks for 26 gems while 25 are held. The callback sets spent, so it shows whether the
        // spend went through.
        HCSystem.TrySpendHC(26, "Energy", () => spent = true);
        EngineHost.Step(MenuFixtures.Dt);

        Assert.False(spent);
        // The balance is untouched because the spend is refused as a whole, not partly taken.
        Assert.Equal(25, game.gameLoader.GameData.currentHardCurrency);
        Assert.Equal(PopUpNames.NOT_ENOUGH_GEMS, MenuFixtures.OpenPopupName());
        ((NotEnoughGemsPopUp)MenuFixtures.OpenPopup()).BuyGems();
        EngineHost.Step(MenuFixtures.Dt);
        // BuyGems opens the gem store, and the assertion expects seven children under its item
        // parent.
        Assert.Equal(7, UnityEngine.Object.FindObjectOfType<HCStore>().parent.childCount);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AGemPackIsCreditedOnlyAfterAPaidPurchaseTheServerValidated()
    {
        GameManager game = BootWithStore();
        string sku = game.purchaseController.GetSkuFromType(HCShopItemType.HC_PACK_1);

        game.purchaseController.Buy(sku);
        EngineHost.Run(1f);
        Assert.Equal(25, game.gameLoader.GameData.currentHardCurrency);

        StandInStore.SetPaidForTest(sku);
        game.purchaseController.Buy(sku);
        EngineHost.Run(1f);

        // The pack raises gems from 25 to 75, illumi to 1500 and energy to 15, and it shows the
        // success popup.
        Assert.Equal(75, game.gameLoader.GameData.currentHardCurrency);
        Assert.Equal(1500, game.gameLoader.GameData.currentIllumi);
        Assert.Equal(15, game.gameLoader.GameData.energy_system_units);
        Assert.Equal("Purchase Succeed Popup", MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    // A new profile in the main menu's tutorial (its talk is over, the weapon shop still sells the tutorial's
    // drumsticks), in the weapon shop.
    static WeaponShop OpenWeaponShop()
    {
        // The argument false is passed to MainMenuScene.Boot. The calls that follow set the
        // tutorial flags before the menu is entered.
        GameManager game = MainMenuScene.Boot(false);
        game.tutorialLoader.TutorialPart1Completed();
        game.tutorialLoader.HasShowedLabTutorial();
        game.tutorialLoader.HasShowedMainMenuTutorialPart1();
        GameObject tutorial = MenuFixtures.Prefab("MainMenuTutorial", typeof(MainMenuTutorial), typeof(TutorialOverlayBehavior), typeof(MainMenuTutorialPopupManager));
        MainMenuManager menu = MainMenuScene.Enter(m =>
        {
            // Gives the menu's tutorial check the prefab built above, so entering the menu can run
            // the tutorial.
            m.tutorialCheck.tutorialPrefab = tutorial.GetComponent<MainMenuTutorial>();
            WeaponShop panel = MainMenuScene.Panel<WeaponShop>(m, MainMenuPanelID.WEAPON_SHOP, typeof(UIWeaponShopSlot), typeof(UIPageHandler),
                typeof(UIWeaponShopBigCard), typeof(UIWeaponShopPurchaseButton), typeof(UIWeaponShopWeaponAnimator), typeof(AwardAnimation), typeof(UIWeaponBigCardAnimation));
            // The true argument makes GetComponentsInChildren also return inactive purchase
            // buttons, so every button gets a Button, shown or not.
            foreach (UIWeaponShopPurchaseButton purchase in panel.GetComponentsInChildren<UIWeaponShopPurchaseButton>(true))
            {
                purchase.gameObject.AddComponent<Button>();
            }
        });
        return (WeaponShop)OpenPanel(menu, MainMenuPanelID.WEAPON_SHOP);
    }

    /// <summary>
    /// Opens the panel through the navigation and returns the same panel from it. Callers cast the
    /// result to the panel type they expect.
    /// </summary>
    static MainMenuPanel OpenPanel(MainMenuManager menu, MainMenuPanelID id)
    {
        menu.PanelNagivation.OpenPanelWithID(id);
        return menu.PanelNagivation.RetrievePanelWithID(id);
    }

    /// <summary>
    /// Without the true argument only active slots are read, so hidden pages do not add names.
    /// Names come out in hierarchy order.
    /// </summary>
    static string[] ShopWeapons(WeaponShop shop)
    {
        return shop.pageController.GetComponentsInChildren<UIWeaponShopSlot>().Select(slot => slot.Weapon.weaponName).ToArray();
    }

    [Fact]
    public void TheDailyShopOffersOneLegendaryThreeRareAndFourCommonWeaponsTheSameAllDay()
    {
        string[] offered = ShopWeapons(OpenWeaponShop());
        GameManager game = GameManager.Instance;

        // Eight distinct names mean that no weapon appears in two slots.
        Assert.Equal(8, offered.Distinct().Count());
        Rarety[] rarities = offered.Select(name => game.weaponLoader.GetWeaponData(name).weaponRarety).ToArray();
        // Counts the offer per rarity in the order legendary, rare, common and expects 1, 3 and 4,
        // which together are all eight slots.
        Assert.Equal(new[] { 1, 3, 4 }, new[] { Rarety.LEGENDARY, Rarety.RARE, Rarety.COMMON }.Select(r => rarities.Count(x => x == r)).ToArray());
        Assert.Contains("CHICKEN DRUMSTICKS", offered);
        // A second shop on a new boot must list the same weapons in the same order, so the day's
        // offer does not change on restart.
        Assert.Equal(offered, ShopWeapons(OpenWeaponShop()));
    }

    [Fact]
    public void BuyingAShopWeaponWithGemsOwnsItAndShowsTheWeaponObtainedPanel()
    {
        WeaponShop shop = OpenWeaponShop();
        GameManager game = GameManager.Instance;
        // Picks the first common weapon, whose gem price the 25 starting gems exactly cover.
        UIWeaponShopSlot slot = shop.pageController.GetComponentsInChildren<UIWeaponShopSlot>().First(s => s.Weapon.weaponRarety == Rarety.COMMON);
        string weapon = slot.Weapon.weaponName;
        slot.SelectWeapon();

        shop.bigCard.purchaseButton.ButtonPressed();

        // The purchase used up all 25 gems.
        Assert.Equal(0, game.gameLoader.GameData.currentHardCurrency);
        Assert.Contains(weapon, game.weaponLoader.GetUnLockedWeapons(true));
        Assert.True(slot.unlockedBackground.activeSelf);
        Assert.Equal(PanelNames.WEAPON_OBTAINED, game.views.panelManager.CurrentPanel);
        // Weapon points are checked only after half a second of engine time has run following the
        // purchase.
        EngineHost.Run(0.5f);
        Assert.Equal(WeaponPointsSystem.GetPointsFromRarety(Rarety.COMMON), game.gameLoader.GetWeaponPoints());
        // Selecting the slot again shows the big card's owned state for the weapon just bought.
        slot.SelectWeapon();
        Assert.True(shop.bigCard.purchaseButton.owned.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    static void AddDailyDeal(MainMenuManager menu)
    {
        // Adds the daily deal panel with a medium card type; it is passed as the scene setup to
        // MainMenuScene.Enter.
        MainMenuScene.Panel<UIDailyDealPanel>(menu, MainMenuPanelID.DAILY_DEAL, typeof(UIWeaponMediumCard));
    }

    [Fact]
    public void TheDailyDealSellsTodaysWeaponAtHalfPriceOrAtTheServersPrice()
    {
        GameManager game = MainMenuScene.Boot();
        MainMenuManager menu = MainMenuScene.Enter(AddDailyDeal);
        UIDailyDealPanel deal = (UIDailyDealPanel)OpenPanel(menu, MainMenuPanelID.DAILY_DEAL);
        string weapon = deal.mediumCard.weaponName.text;
        // The full price comes from the weapon's rarity cost. The button shows half of it with
        // integer division, for example 25 / 2 = 12.
        int price = HCSystem.HCCostFromRarity(game.weaponLoader.GetWeaponData(weapon).weaponRarety);
        Assert.Equal((price / 2).ToString(), deal.buttonPrice.text);
        // Opening the panel again shows the same weapon, so the deal stays fixed for the day.
        Assert.Equal(weapon, ((UIDailyDealPanel)OpenPanel(menu, MainMenuPanelID.DAILY_DEAL)).mediumCard.weaponName.text);

        // A server entry for today's day of the year names katana at 7 gems. Rebooting makes the
        // game read this config.
        Amazon.Lambda.GameServerStandIn.SetConfigForTest("daily_deals", new[] { new { day_of_the_year = DateManager.DayOfYear(), weapon_name = "katana", price = 7 } });
        game = MenuFixtures.Reboot(MainMenuScene.Register);
        deal = (UIDailyDealPanel)OpenPanel(MainMenuScene.Enter(AddDailyDeal), MainMenuPanelID.DAILY_DEAL);
        // The previous-price label shows 50 next to the server's price.
        Assert.Equal("50", deal.previousPrice.text);

        deal.BuyWeapon();

        // The server price is what gets charged: 25 − 7 = 18.
        Assert.Equal(18, game.gameLoader.GameData.currentHardCurrency);
        Assert.Contains("KATANA", game.weaponLoader.GetUnLockedWeapons(true));
        Assert.Equal(PanelNames.WEAPON_OBTAINED, game.views.panelManager.CurrentPanel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AWeaponBoxCostsIllumiAndGivesAWeaponWithWeaponPointsOrAsksForMoreIllumi()
    {
        GameManager game = MainMenuScene.Boot();
        MenuFixtures.RegisterPopup("Weapon Box Popup", typeof(WeaponBoxPopUp), typeof(PopUpAnimation));
        MainMenuManager menu = MainMenuScene.Enter(m =>
        {
            // The box panel gets three background colours before it is used.
            MainMenuScene.Panel<WeaponBoxPanel>(m, MainMenuPanelID.WEAPON_BOX, typeof(UIWeaponShieldAnimator), typeof(AwardAnimation), typeof(UIBigCardBase)).bgColors = new Color[3];
            // The UIWeaponBox poster is placed under the weapons tab, so opening that tab shows
            // it.
            MenuFixtures.Add(MainMenuScene.Child(m.TabNavigation.transform.Find("WEAPONS Tab"), "Weapon Box"), typeof(UIWeaponBox));
        });
        WeaponBoxPanel box = (WeaponBoxPanel)menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.WEAPON_BOX);
        UIWeaponBox poster = menu.TabNavigation.GetComponentInChildren<UIWeaponBox>(true);
        menu.TabNavigation.OpenTab(MainMenuTabNavigation.TabID.WEAPONS);
        // The poster shows 1000 owned against a box price of 1000.
        Assert.Equal("1000/1000", poster.illumiComponent.text);

        poster.OpenBox();
        // Two seconds let the box opening and award animation finish.
        EngineHost.Run(2f);

        Assert.Equal(0, game.gameLoader.GameData.currentIllumi);
        Assert.True(box.gameObject.activeSelf);
        // Single() means the box unlocked exactly one weapon.
        string weapon = game.weaponLoader.GetUnLockedWeapons(true).Single();
        Rarety rarety = game.weaponLoader.GetWeaponData(weapon).weaponRarety;
        Assert.Equal(WeaponPointsSystem.GetPointsFromRarety(rarety), game.gameLoader.GetWeaponPoints());
        Assert.Equal("0/1000", poster.illumiComponent.text);
        // With 0 illumi the second opening cannot be paid for, so the weapon box popup is shown
        // instead.
        poster.OpenBox();
        Assert.Equal("Weapon Box Popup", MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    static string[] Randomize(SlotSelectionPanel slots, GameManager game)
    {
        // Randomizes the loadout and returns only the first AvailableSlots equipped entries, which
        // are the slots in use.
        slots.RandomizeWeapons();
        return game.gameLoader.EquipedWeapons.Take(game.inventory.AvailableSlots).ToArray();
    }

    [Fact]
    public void TheThirdSlotUnlocksForGemsForGoodAndRandomLoadoutsFillItWithOwnedWeapons()
    {
        GameManager game = MainMenuScene.Boot();
        MenuFixtures.RegisterPopup("Unlock Slot Popup", typeof(UnlockSlotPopup), typeof(PopUpAnimation));
        // Four owned weapons are enough to fill three slots with distinct weapons.
        game.weaponLoader.SavePurchasedWeapons(new List<string> { "BAGUETTE", "KATANA", "BRICK", "ASMUND" });
        MainMenuManager menu = MainMenuScene.Enter();
        // The slot selection panel is opened with the first level as its argument.
        menu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, game.levelLoader.LevelList[0]);
        SlotSelectionPanel slots = (SlotSelectionPanel)menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.SLOT_SELECTION);
        string[] loadout = Randomize(slots, game);
        // Two slots are open before the unlock, and both get distinct weapons that the player
        // owns.
        Assert.Equal(2, loadout.Distinct().Count());
        Assert.Empty(loadout.Except(game.weaponLoader.GetUnLockedWeapons(true)));
        // Tops up the balance; after the unlock the balance must be exactly zero.
        HCSystem.CreditHC(25);
        slots.slotLock.TryToUnlockSlot();
        EngineHost.Step(MenuFixtures.Dt);

        ((UnlockSlotPopup)MenuFixtures.OpenPopup()).UnlockSlot();

        Assert.Equal(0, game.gameLoader.GameData.currentHardCurrency);
        Assert.Equal(3, game.inventory.AvailableSlots);
        loadout = Randomize(slots, game);
        // A randomized loadout now fills three distinct slots.
        Assert.Equal(3, loadout.Distinct().Count());
        // After a reboot the slot stays unlocked and the saved loadout comes back unchanged.
        game = MenuFixtures.Reboot();
        Assert.True(game.inventory.SlotIsUnlocked);
        Assert.Equal(loadout, game.gameLoader.EquipedWeapons);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ANewInstallGetsTheCloudSavedProgressBack()
    {
        GameManager game = BootWithStore();
        game.tutorialLoader.TutorialPart1Completed();
        game.weaponLoader.SavePurchasedWeapons(new List<string> { "KATANA" });
        HCSystem.TrySpendHC(10, "Energy", () => { });
        EngineHost.Run(1f);

        // The reinstall starts without local data, so all three values asserted next come from the
        // cloud save.
        game = MenuFixtures.Reinstall();

        Assert.Equal(15, game.gameLoader.GameData.currentHardCurrency);
        Assert.Contains("KATANA", game.weaponLoader.GetUnLockedWeapons(true));
        Assert.True(game.tutorialLoader.TutorialData.hasShowedPart1Tutorial);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LoggingInToFacebookWithCloudDataOffersToDownloadItOverTheLocalProgress()
    {
        GameManager game = BootWithStore();
        MenuFixtures.RegisterPopup("Overwrite Data PopUp", typeof(OverWriteDataPopUp), typeof(PopUpAnimation));
        Facebook.Unity.StandInFacebook.SetUserForTest("1001", "Ann", "Ann Lee", "ann@example.com", "female");
        // Local illumi drops from 1000 to 400, so the local data differs from the cloud data and
        // the overwrite popup has a reason to appear.
        game.gameLoader.IllumiDeduct(600);

        game.facebook.Login();
        EngineHost.Run(1f);

        Assert.True(game.facebook.IsLoggedIn);
        Assert.Equal("Overwrite Data PopUp", MenuFixtures.OpenPopupName());
        ((OverWriteDataPopUp)MenuFixtures.OpenPopup()).DownloadData();
        EngineHost.Run(1f);
        // Downloading puts back the cloud's 1000 illumi and closes the popup.
        Assert.Equal(1000, game.gameLoader.GameData.currentIllumi);
        Assert.Null(MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesTheEnergyDailyBonusAndConfiguredRemindersAndComingBackCancelsThem()
    {
        BootTests.BootFresh();
        // Enables a second reminder that fires after three days. The reboot makes the game read
        // this config.
        Amazon.Lambda.GameServerStandIn.SetConfigForTest("notification2_enabled", true);
        Amazon.Lambda.GameServerStandIn.SetConfigForTest("notification2_trigger_days", 3);
        GameManager game = MenuFixtures.Reboot();
        EngineHost.Step(MenuFixtures.Dt);
        // Pausing before the first tutorial part is completed schedules nothing.
        EngineHost.SendApplicationPause(true);
        Assert.Empty(Helpers.LocalNotification.Scheduled);
        game.tutorialLoader.TutorialPart1Completed();
        // Empties the energy bar, so pausing schedules the refill notification.
        for (int i = 0; i < 10; i++)
        {
            EnergySystemManager.SpendOrWarn(false);
        }

        EngineHost.SendApplicationPause(true);

        Assert.Equal(new[] { Helpers.NotificationsID.ENERGY, Helpers.NotificationsID.CUSTOM2, Helpers.NotificationsID.DAILY_BONUS }, Helpers.LocalNotification.Scheduled.Select(n => n.id).ToArray());
        // The energy notice fires after the full refill: 10 units × 1800 s = 18000 s.
        Assert.Equal(10 * 1800, Helpers.LocalNotification.Scheduled[0].delay);
        // The configured reminder fires after 3 days, which is 259200 s.
        Assert.Equal(3 * 24 * 3600, Helpers.LocalNotification.Scheduled[1].delay);
        // Returning to the foreground cancels every scheduled notification.
        EngineHost.SendApplicationPause(false);
        Assert.Empty(Helpers.LocalNotification.Scheduled);
    }

    [Fact]
    public void APushNotificationNamingAPanelOpensItWhenTheMainMenuLoads()
    {
        MainMenuScene.Boot();

        // The notification is opened before the main menu exists. Its panel key must be kept until
        // the menu loads and then open the daily deal.
        StandInPushNotifications.OpenForTest("A new deal!", new Dictionary<string, object> { { "panel", "DAILY_DEAL" } });
        EngineHost.Step(MenuFixtures.Dt);
        MainMenuManager menu = MainMenuScene.Enter(AddDailyDeal);

        Assert.True(menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.DAILY_DEAL).gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WithoutTheServerTheBootTimesOutAndTheGamePlaysOnTheBuiltInConfig()
    {
        BootTests.BootFresh();
        // Points the config URL at a file that does not exist, so the boot cannot reach the server
        // and runs on the built-in config.
        GameManager game = MenuFixtures.Reboot(() => AmazonManager.platFormURL = "file:///nonexistent/argo-config.json");

        Assert.False(game.bootController.completeWithInternet);
        Assert.Null(game.amazonManager.userHandler);
        Assert.True(EnergySystemManager.SpendOrWarn(false));
        // Built-in energy allows 10 units, so one spend leaves 9.
        Assert.Equal(9, EnergySystemManager.Instance.CurrentUnits);
        Assert.Equal(10, EnergySystemManager.Instance.TotalUnits);
        Assert.Equal(25, HCSystem.HCCostFromRarity(Rarety.COMMON));
    }

    [Fact]
    public void TheWeaponBoxBadgeCountsTheBoxesTheIllumiBuysAndHidesAtNone()
    {
        GameManager game = MainMenuScene.Boot();
        MainMenuManager menu = MainMenuScene.Enter();
        // The badge is built inactive and gets its ids before it is activated, so it counts weapon
        // boxes from the start.
        GameObject badge = new GameObject("Badge", typeof(RectTransform));
        badge.SetActive(false);
        UINotificationIndicator indicator = (UINotificationIndicator)MenuFixtures.Add(badge, typeof(UINotificationIndicator));
        indicator.ids = new[] { NotificationManager.NotificationsID.WEAPON_BOX };
        badge.SetActive(true);
        EngineHost.Step(MenuFixtures.Dt);
        // 1000 illumi buys one box at 1000.
        Assert.Equal("1", indicator.notificationNumber.text);

        game.gameLoader.IllumiTopUp(1500);
        menu.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);

        // 2500 illumi buys two whole boxes, because the half box left over is not counted.
        Assert.Equal("2", indicator.notificationNumber.text);
        game.gameLoader.IllumiDeduct(2000);
        menu.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
        // 500 illumi buys no box, so the badge hides itself.
        Assert.False(badge.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }
}
