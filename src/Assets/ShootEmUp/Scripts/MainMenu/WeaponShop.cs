/*
 * Runs the daily weapon shop panel. Init picks the day's weapons once, seeding System.Random with
 * the day of the year, so the same day yields the same list. Each Open builds one slot per chosen
 * weapon under the page controller and raises Event_WeaponShopOpened(true); Close raises it with
 * false and destroys those slots. Slots call SelectWeapon to show the big card, and the purchase
 * button calls PurchaseWeapon to save the weapon and mark its slot unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class WeaponShop : MainMenuPanel
{
    public UIWeaponShopSlot slotPrefab;
    public UIPageHandler pageController;
    public UIWeaponShopBigCard bigCard;
    public UIWeaponShopWeaponAnimator weaponShopAnimator;
    public UIWeaponBigCardAnimation bigCardAnimation;

    /// <summary>
    /// Filled once in Init and reused on every Open.
    /// </summary>
    List<string> todaysWeapons = new List<string>();
    /// <summary>
    /// Holds the slots spawned by the current Open, so Close can destroy them and PurchaseWeapon
    /// can find one.
    /// </summary>
    List<UIWeaponShopSlot> spawnedLockedWeapons = new List<UIWeaponShopSlot>();
    int rareCount = 3;
    /// <summary>
    /// A field, so the tutorial branch's decrement stays for the object's lifetime; as shown, the
    /// selection runs only once, from Init.
    /// </summary>
    int commonCount = 4;
    const int pageCount = 8;

    public delegate void WeaponShopDelegate(bool opened);
    public static event WeaponShopDelegate Event_WeaponShopOpened;

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        bigCard.Init(mainMenuManager.GameManager, this);
        bigCardAnimation.Init();

        // Runs in Init, so the list stays fixed until Init runs again, even if the day changes
        // while the panel exists.
        ChooseWeaponsBasedOnSeed();
    }

    public override void Open(object[] param)
    {
        base.Open(param);

        // Slots are rebuilt each time and destroyed in Close, so opening and closing in turn never
        // piles up duplicates.
        SpawnWeapons(todaysWeapons);

        if (Event_WeaponShopOpened != null)
        {
            Event_WeaponShopOpened(true);
        }
    }

    public override void Close()
    {
        base.Close();

        if (Event_WeaponShopOpened != null)
        {
            Event_WeaponShopOpened(false);
        }
        for (int i = 0; i < spawnedLockedWeapons.Count; i++)
        {
            Destroy(spawnedLockedWeapons[i].gameObject);
        }

        // Clearing after the Destroy calls keeps the list from holding references to destroyed
        // slots.
        spawnedLockedWeapons.Clear();
    }

    public void SelectWeapon(string weaponName)
    {
        bigCard.SetCard(weaponName);
        bigCardAnimation.BringCard();
    }

    /// <summary>
    /// Saves the purchase once, pushes user data online when a user handler exists, then flips the
    /// matching visible slot to unlocked.
    /// </summary>
    public void PurchaseWeapon(string weaponName)
    {
        if (!mainMenuManager.GameManager.weaponLoader.PurchasedWeapon.Contains(weaponName))
        {
            List<string> weaponpurchase = new List<string>();
            weaponpurchase.Add(weaponName);
            mainMenuManager.GameManager.weaponLoader.SavePurchasedWeapons(weaponpurchase);
        }

        if (mainMenuManager.GameManager.amazonManager.userHandler != null)
        {
            mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
        }

        // Find returns null when no spawned slot matches, for example while the shop is closed,
        // and then no slot is changed.
        UIWeaponShopSlot unlockedweapon = spawnedLockedWeapons.Find(item => item.Weapon.weaponName == weaponName);
        if(unlockedweapon != null)
        {
            unlockedweapon.SetUnlockedState(true);
        }
    }

    public void BackButton()
    {
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
    }

    void SpawnWeapons(List<string> weapons)
    {
        // A null or empty list spawns nothing.
        if (weapons != null && weapons.Count > 0)
        {
            foreach (string weapon in weapons)
            {
                WeaponItem weaponData = mainMenuManager.GameManager.weaponLoader.GetWeaponData(weapon);
                UIWeaponShopSlot spawnedWeapon = Instantiate(slotPrefab);
                spawnedWeapon.transform.SetParent(pageController.transform);
                // Resets local scale after reparenting so the slot keeps its size inside the page
                // layout.
                spawnedWeapon.transform.localScale = Vector3.one;
                spawnedWeapon.SetCard(mainMenuManager.GameManager, this, weaponData);
                spawnedWeapon.name = weapon;
                spawnedLockedWeapons.Add(spawnedWeapon);
            }
        }
    }

    void ChooseWeaponsBasedOnSeed()
    {
        // The same day of the year gives the same seed, so the same System.Random sequence and the
        // same picks.
        int seed = DateManager.DayOfYear();
        todaysWeapons = SelectTodaysWeapons(seed);
    }

    /// <summary>
    /// Picks 1 legendary, rareCount rare and commonCount common weapons, in that order, for 1 + 3 +
    /// 4 = 8 entries, matching pageCount. Each pick is removed from its pool, so no weapon repeats,
    /// and each pool must hold at least as many weapons as it has picks.
    /// </summary>
    List<string> SelectTodaysWeapons(int seed)
    {
        System.Random random = new System.Random(seed);

        List<string> CommonWeapons = mainMenuManager.GameManager.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.COMMON);
        List<string> RareWeapons = mainMenuManager.GameManager.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.RARE);
        List<string> LegendaryWeapons = mainMenuManager.GameManager.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.LEGENDARY);


        List<string> selectedTodaysWeapons = new List<string>();

        // Runs once, so exactly one legendary weapon is chosen.
        for (int i = 0; i < 1; i++)
        {
            // Next's upper bound is exclusive, so the index runs from 0 to Count - 1.
            int randomWeaponID = random.Next(0, LegendaryWeapons.Count);
            selectedTodaysWeapons.Add(LegendaryWeapons[randomWeaponID]);
            LegendaryWeapons.RemoveAt(randomWeaponID);
        }

        for (int i = 0; i < rareCount; i++)
        {
            int randomWeaponID = random.Next(0, RareWeapons.Count);
            selectedTodaysWeapons.Add(RareWeapons[randomWeaponID]);
            RareWeapons.RemoveAt(randomWeaponID);
        }

        TutorialLoader tutorialLoader = mainMenuManager.GameManager.tutorialLoader;
        // While either main-menu tutorial part has not been shown, "CHICKEN DRUMSTICKS" is forced
        // in as one common and taken out of the pool; one fewer random common keeps the total at
        // 8.
        if (!tutorialLoader.TutorialData.hasShowedMainMenuTutorialPart1 || !tutorialLoader.TutorialData.hasShowedMainMenuTutorialPart2)
        {
            commonCount--;
            selectedTodaysWeapons.Add("CHICKEN DRUMSTICKS");
            CommonWeapons.Remove("CHICKEN DRUMSTICKS");
        }

        for (int i = 0; i < commonCount; i++)
        {
            int randomWeaponID = random.Next(0, CommonWeapons.Count);
            selectedTodaysWeapons.Add(CommonWeapons[randomWeaponID]);
            CommonWeapons.RemoveAt(randomWeaponID);
        }
        
        return selectedTodaysWeapons;
    }
}
