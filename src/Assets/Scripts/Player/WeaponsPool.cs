/*
 * Init stores the player and gameplay manager and subscribes InitWeapons to E_GameplayInitWeapons
 * on the Eve bus; OnDestroy removes that subscription. On each event, every named weapon gets
 * fresh data and resources from the weapon loader. Legendary or throwable weapons not yet pooled
 * also get their prefab instantiated, inactive, under this object. The spawned copies feed two
 * lookups: the SpecialWeapons of the first copy, and a queue of ThrowingWeapons that
 * GetThrowableWeapon hands out in rotation. The Get methods return null for names never loaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds what the equipped weapons need in a round: their data, the special weapon of each legendary
/// and a few copies of each throwable, all kept under the pool until used
/// </summary>
public class WeaponsPool : MonoBehaviour, EventListener
{
    private const string weaponsPath = "Prefabs/Weapons/";

    /// <summary>
    /// Only throwables use this count; legendaries spawn a single copy.
    /// </summary>
    public int throwableCopies = 3;

    private Player player;
    private GamePlayManager gameplayManager;

    private Dictionary<string, WeaponItem> weapons = new Dictionary<string, WeaponItem>();
    private Dictionary<string, WeaponItemResources> resources = new Dictionary<string, WeaponItemResources>();
    private Dictionary<string, SpecialWeapons> specialWeapons = new Dictionary<string, SpecialWeapons>();
    /// <summary>
    /// Filled only by SpawnWeapon, and only when the copies hold at least one ThrowingWeapon.
    /// </summary>
    private Dictionary<string, Queue<ThrowingWeapon>> throwables = new Dictionary<string, Queue<ThrowingWeapon>>();

    void OnDestroy()
    {
        Eve.CancelListener(this, "WeaponsPool");
    }

    public void Init(Player player, GamePlayManager gameplayManager)
    {
        this.player = player;
        this.gameplayManager = gameplayManager;

        Eve.Listen<E_GameplayInitWeapons>(InitWeapons, this);
    }

    public WeaponItem GetWeapon(string weaponName)
    {
        WeaponItem weapon;
        // TryGetValue leaves weapon null for an unknown name, so a miss returns null instead of
        // throwing.
        weapons.TryGetValue(weaponName, out weapon);
        return weapon;
    }

    public WeaponItemResources GetWeaponResources(string weaponName)
    {
        WeaponItemResources weaponResources;
        resources.TryGetValue(weaponName, out weaponResources);
        return weaponResources;
    }

    public SpecialWeapons GetSpecialWeapon(string weaponName)
    {
        SpecialWeapons specialWeapon;
        specialWeapons.TryGetValue(weaponName, out specialWeapon);
        return specialWeapon;
    }

    //The copies take turns
    public ThrowingWeapon GetThrowableWeapon(string weaponName)
    {
        Queue<ThrowingWeapon> copies;
        // Also null when the weapon was not throwable or its prefab had no ThrowingWeapon.
        if (!throwables.TryGetValue(weaponName, out copies) || copies.Count == 0)
        {
            return null;
        }

        // Moves the front copy to the back: with copies A, B, C, calls return A, B, C, A and so
        // on, so a copy comes back only after the others.
        ThrowingWeapon throwable = copies.Dequeue();
        copies.Enqueue(throwable);
        return throwable;
    }

    private void InitWeapons(BaseEvent bEvent)
    {
        E_GameplayInitWeapons e = bEvent as E_GameplayInitWeapons;

        foreach (string weaponName in e.Weapons)
        {
            // Empty slots in the list are skipped.
            if (string.IsNullOrEmpty(weaponName))
            {
                continue;
            }

            //Fresh data each time the weapons are handed out: full durability again
            WeaponItem weapon = gameplayManager.GameManager.weaponLoader.GetWeaponData(weaponName);
            if (weapon == null)
            {
                continue;
            }

            // Indexer assignment replaces the entry from an earlier event rather than throwing on
            // a duplicate key.
            weapons[weaponName] = weapon;
            resources[weaponName] = gameplayManager.GameManager.weaponLoader.GetWeaponResources(weaponName);

            bool isThrowable = weapon.weaponType == WeaponType.THROWABLE;
            // A name already in either lookup is not spawned again, while its data above is still
            // refreshed.
            if ((weapon.weaponRarety == Rarety.LEGENDARY || isThrowable) && !specialWeapons.ContainsKey(weaponName) && !throwables.ContainsKey(weaponName))
            {
                SpawnWeapon(weapon, isThrowable ? throwableCopies : 1);
            }
        }
    }

    private void SpawnWeapon(WeaponItem weapon, int copies)
    {
        // Found by weapon name under Resources/Prefabs/Weapons/; a missing prefab spawns nothing
        // and leaves the weapon out of both lookups.
        GameObject prefab = Resources.Load<GameObject>(weaponsPath + weapon.weaponName);
        if (prefab == null)
        {
            return;
        }

        Queue<ThrowingWeapon> thrownCopies = new Queue<ThrowingWeapon>();

        for (int i = 0; i < copies; i++)
        {
            GameObject copy = Instantiate(prefab, transform);
            copy.SetActive(false);

            SpecialWeapons specialWeapon = copy.GetComponent<SpecialWeapons>();
            if (specialWeapon != null)
            {
                specialWeapon.InitWeapon(player, weapon, gameplayManager);

                // With several copies only the first copy's SpecialWeapons is kept, though every
                // copy is initialised.
                if (!specialWeapons.ContainsKey(weapon.weaponName))
                {
                    specialWeapons.Add(weapon.weaponName, specialWeapon);
                }
            }

            // The true argument also finds ThrowingWeapons on inactive objects, which every copy
            // is after SetActive(false).
            foreach (ThrowingWeapon throwable in copy.GetComponentsInChildren<ThrowingWeapon>(true))
            {
                // The cast truncates the damage, e.g. 12.7 becomes 12.
                throwable.Init(gameplayManager, (int)weapon.damage);

                // A ThrowingWeapon inside a non-throwable weapon is initialised but not queued.
                if (weapon.weaponType == WeaponType.THROWABLE)
                {
                    thrownCopies.Enqueue(throwable);
                }
            }
        }

        if (thrownCopies.Count > 0)
        {
            throwables.Add(weapon.weaponName, thrownCopies);
        }
    }
}
