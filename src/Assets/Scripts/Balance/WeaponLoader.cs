/*
 * Holds the weapon catalogue, loaded from the WeaponsList resource, and the names of the player's
 * purchased weapons, saved encrypted under the key "data3". Every public read goes through
 * ValidateDatabase, so the first call loads both. LoadDatabase then sets each catalogue item's
 * unlocked flag from the purchase list. The query methods filter the catalogue through Names and
 * return weapon names in catalogue order, and the random pickers draw from those lists. Purchases
 * add names, set unlocked on the catalogue items and rewrite the save at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponLoader
{
    private const string weaponsPath = "Weapons/WeaponsList";
    private const string resourcesPath = "Weapons/WeaponResourcesList";

    private List<WeaponItem> _weaponList;
    private PurchasedWeapons _purchasedWeapons;
    private bool _isDatabaseLoaded = false;

    public List<WeaponItem> WeaponList
    {
        get
        {
            ValidateDatabase();
            return _weaponList;
        }
    }

    public List<string> PurchasedWeapon
    {
        get
        {
            ValidateDatabase();
            // Returns the live purchase list, so callers see later purchases in it.
            return _purchasedWeapons.purchasedItems;
        }
    }

    public void LoadDatabase()
    {
        WeaponsList database = Resources.Load<WeaponsList>(weaponsPath);
        _weaponList = database.list;

        _purchasedWeapons = MobileSaveLoadManager.LoadData<PurchasedWeapons>("data3");
        // This covers both a first run and an unreadable save, since LoadData returns null for
        // either. The purchases start empty and the file is written at once, replacing an
        // unreadable one.
        if (_purchasedWeapons == null)
        {
            _purchasedWeapons = new PurchasedWeapons();
            SavePurchases();
        }

        foreach (WeaponItem weapon in _weaponList)
        {
            // Names must match exactly. A purchased name with no catalogue item stays in the save
            // but unlocks nothing.
            weapon.unlocked = _purchasedWeapons.purchasedItems.Contains(weapon.weaponName);
        }
        _isDatabaseLoaded = true;
    }

    // A copy: a round uses up the durability of its own weapons, not the catalogue's.
    public WeaponItem GetWeaponData(string weaponName)
    {
        WeaponItem weapon = FindWeapon(weaponName);
        return weapon != null ? weapon.Copy() : null;
    }

    public Sprite GetWeaponIcon(string weaponName)
    {
        WeaponItemResources resources = GetWeaponResources(weaponName);
        return resources != null ? resources.weaponIcon : null;
    }

    public WeaponItemResources GetWeaponResources(string weaponName)
    {
        ValidateDatabase();
        // Resources are matched by position: the weapon's index in WeaponsList picks the entry of
        // WeaponResourcesList, so both lists must keep the same order. An unknown name, a missing
        // asset or a shorter resources list gives null.
        int index = _weaponList.FindIndex(delegate(WeaponItem item) { return item.weaponName == weaponName; });
        WeaponResourcesList resources = Resources.Load<WeaponResourcesList>(resourcesPath);
        if (index == -1 || resources == null || index >= resources.list.Count)
        {
            return null;
        }
        return resources.list[index];
    }

    public List<string> GetAllWeapons()
    {
        return Names(delegate(WeaponItem item) { return true; });
    }

    public List<string> GetUnLockedWeapons(bool unlocked)
    {
        return Names(delegate(WeaponItem item) { return item.unlocked == unlocked; });
    }

    public List<string> GetWeaponsBasedOnWeaponRarety(Rarety rarety)
    {
        return Names(delegate(WeaponItem item) { return item.weaponRarety == rarety; });
    }

    public List<string> GetWeaponsBasedOnWeaponType(WeaponType weaponType)
    {
        return Names(delegate(WeaponItem item) { return item.weaponType == weaponType; });
    }

    public List<string> GetUnlockedWeaponsByRarety(Rarety rarety)
    {
        return Names(delegate(WeaponItem item) { return item.unlocked && item.weaponRarety == rarety; });
    }

    public List<string> GetUnlockedWeaponsByWeaponType(WeaponType weaponType)
    {
        return Names(delegate(WeaponItem item) { return item.unlocked && item.weaponType == weaponType; });
    }

    public List<string> GetLockedWeaponsByRarety(Rarety rarety)
    {
        return Names(delegate(WeaponItem item) { return !item.unlocked && item.weaponRarety == rarety; });
    }

    public string GetRandomOwnedWeapon()
    {
        List<string> owned = GetUnLockedWeapons(true);
        // Random.Range with ints excludes the upper bound, so the index stays within 0..Count-1.
        // Owning no weapon gives null.
        return owned.Count > 0 ? owned[Random.Range(0, owned.Count)] : null;
    }

    // A hand-held melee weapon (special weapons excluded) for the Elite Assassin.
    public string EliteAssasinRandomWeapon()
    {
        // Unlike GetRandomOwnedWeapon, this also counts locked weapons.
        List<string> melee = Names(delegate(WeaponItem item)
        {
            return item.weaponRarety != Rarety.LEGENDARY &&
                (item.weaponType == WeaponType.SHORT || item.weaponType == WeaponType.MEDIUM || item.weaponType == WeaponType.LONG);
        });
        return melee.Count > 0 ? melee[Random.Range(0, melee.Count)] : null;
    }

    public string GetRandomWeaponBasedOnProbability(int goldPercentage, int greenPercentage)
    {
        // The rarity picked by the roll must have at least one weapon in the catalogue to index
        // into.
        List<string> weapons = GetWeaponsBasedOnWeaponRarety(RaretyFromRoll(Random.Range(0, 100), goldPercentage, greenPercentage));
        return weapons[Random.Range(0, weapons.Count)];
    }

    // The same seed (the day of the year) gives the same weapon all day.
    public string GetRandomWeaponBasedOnProbabilityWithSeed(int seed, int goldPercentage, int greenPercentage)
    {
        // System.Random is used instead of UnityEngine.Random, so the draw depends only on the
        // seed and not on the game's shared random state. The roll and the index come from one
        // sequence, in that order.
        System.Random random = new System.Random(seed);
        List<string> weapons = GetWeaponsBasedOnWeaponRarety(RaretyFromRoll(random.Next(0, 100), goldPercentage, greenPercentage));
        return weapons[random.Next(0, weapons.Count)];
    }

    public void SavePurchasedWeapons(List<string> weapons)
    {
        ValidateDatabase();
        foreach (string weaponName in weapons)
        {
            // Duplicates are skipped, so buying or restoring a weapon twice keeps a single entry.
            if (!_purchasedWeapons.purchasedItems.Contains(weaponName))
            {
                _purchasedWeapons.purchasedItems.Add(weaponName);
            }

            WeaponItem weapon = FindWeapon(weaponName);
            if (weapon != null)
            {
                weapon.unlocked = true;
            }
        }
        // One save covers the whole batch and is written even when nothing changed.
        SavePurchases();
    }

    public void RestoreWeapons(List<string> weapons)
    {
        // A null list is ignored. Restoring merges into the current purchases and never removes
        // any.
        if (weapons != null)
        {
            SavePurchasedWeapons(weapons);
        }
    }

    #region Private Methods

    /// <summary>
    /// With gold 10 and green 30, rolls 0–9 give LEGENDARY, 10–39 give RARE and 40–99 give COMMON.
    /// Since rolls run from 0 to 99, gold plus green of 100 or more leaves no COMMON.
    /// </summary>
    private static Rarety RaretyFromRoll(int roll, int goldPercentage, int greenPercentage)
    {
        if (roll < goldPercentage)
        {
            return Rarety.LEGENDARY;
        }
        if (roll < goldPercentage + greenPercentage)
        {
            return Rarety.RARE;
        }
        return Rarety.COMMON;
    }

    private WeaponItem FindWeapon(string weaponName)
    {
        ValidateDatabase();
        return _weaponList.Find(delegate(WeaponItem item) { return item.weaponName == weaponName; });
    }

    private List<string> Names(System.Predicate<WeaponItem> match)
    {
        ValidateDatabase();
        List<string> names = new List<string>();
        foreach (WeaponItem weapon in _weaponList)
        {
            if (match(weapon))
            {
                names.Add(weapon.weaponName);
            }
        }
        return names;
    }

    private void SavePurchases()
    {
        MobileSaveLoadManager.SaveData<PurchasedWeapons>("data3", _purchasedWeapons);
    }

    /// <summary>
    /// LoadDatabase runs only until it has finished once, since _isDatabaseLoaded is set at its
    /// end.
    /// </summary>
    private void ValidateDatabase()
    {
        if (!_isDatabaseLoaded)
        {
            LoadDatabase();
        }
    }

    #endregion
}
