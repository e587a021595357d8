/*
 * Holds the equipped weapon names by slot and mirrors every change into GameLoader. Init must run
 * first: it keeps the game loader and copies its equipped list. The number of usable slots is 3
 * when the extra slot is unlocked permanently in game data or temporarily for this session, and 2
 * otherwise.
 */
using System.Collections.Generic;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WeaponInventory
{
    public bool slotIsTemporaryUnlocked;

    public List<string> Weapons
    {
        get
        {
            return this.weapons;
        }
    }

    public bool SlotIsUnlocked
    {
        get
        {
            return this.gameLoader.GameData.slotIsUnlocked;
        }
    }

    public int AvailableSlots
    {
        get
        {
            if (this.gameLoader.GameData.slotIsUnlocked || this.slotIsTemporaryUnlocked)
            {
                return 3;
            }
            return 2;
        }
    }

    public void Init(GameManager gameManager)
    {
        this.gameLoader = gameManager.gameLoader;
        this.LoadWeapons();
    }

    public void EquipWeapon(string weapon, int slot)
    {
        // A null or empty name is ignored, so clearing a slot has to go through UnEquipWeapon.
        if (!string.IsNullOrEmpty(weapon))
        {
            // The slot must be a valid index into the list loaded from GameLoader. The capacity of
            // 3 adds no entries.
            this.weapons[slot] = weapon;
            this.gameLoader.EquipedWeapon(weapon, slot);
        }
    }

    public void UnEquipWeapon(int slot)
    {
        // The saved data is cleared before the local list, with an empty string marking an empty
        // slot.
        this.gameLoader.EquipedWeapon(string.Empty, slot);
        this.weapons[slot] = string.Empty;
    }

    private void LoadWeapons()
    {
        this.weapons = new List<string>(3);
        foreach (string item in this.gameLoader.EquipedWeapons)
        {
            this.weapons.Add(item);
        }
    }

    private List<string> weapons;

    private GameLoader gameLoader;
}
