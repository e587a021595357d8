/*
 * Serializable weapon data. The first write through CurrentWeaponDurability records the durability
 * at that moment as the full value, so ResetDurability can restore it later. Before any such
 * write, ResetDurability does nothing. GetRange maps the weapon type to a fixed range. Copy makes
 * a shallow copy.
 */
using System;

[Serializable]
public partial class WeaponItem
{
    public string weaponName;
    public string description;
    public Rarety weaponRarety;
    public WeaponType weaponType;
    public float damage;
    public float moveSpeed;
    public int durability;
    public int charges;
    public float damageModifier;
    public bool unlocked;

    /// <summary>
    /// -1 means the full value has not been recorded yet. Assigning durability directly bypasses
    /// the record.
    /// </summary>
    private int fullDurability = -1;

    public int CurrentWeaponDurability
    {
        get { return durability; }
        set
        {
            if (fullDurability < 0)
            {
                fullDurability = durability;
            }
            durability = value;
        }
    }

    public void ResetDurability()
    {
        if (fullDurability >= 0)
        {
            durability = fullDurability;
        }
    }

    public float GetRange()
    {
        switch (weaponType)
        {
            case WeaponType.SHORT:
                return 6f;
            case WeaponType.MEDIUM:
                return 6.5f;
            case WeaponType.LONG:
                return 7.5f;
            default:
                // Any type other than SHORT, MEDIUM or LONG falls back to 5.5.
                return 5.5f;
        }
    }

    public WeaponItem Copy()
    {
        // MemberwiseClone copies fields, so the copy shares the same characterIDS list and keeps
        // fullDurability.
        return (WeaponItem)MemberwiseClone();
    }
}
