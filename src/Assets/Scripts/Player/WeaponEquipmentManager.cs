/*
 * Keeps the player's equipped weapon in step with E_GameplayActiveWeapon events. Equipping changes
 * hand sprites, thumb visibility, combo cap, animator weapon type and move speed, and may attach a
 * legendary special behaviour from WeaponPool. Unequipping reverts each of these. Init must run
 * first to register the listeners and initialise the pool.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponEquipmentManager : EventListener
{
    public WeaponsPool WeaponPool;
    public SpriteRenderer leftHand;
    public SpriteRenderer rightHand;
    public SpriteRenderer thumb;

    private Player player;
    private SpecialWeapons specialWeaponBehaviour;


    public SpecialWeapons SpecialWeaponBehaviour
    {
        get { return specialWeaponBehaviour; }
    }

    private WeaponItem weaponData;
    public WeaponItem CurrentWeapon
    {
        get
        {
            if (weaponData != null)
                return weaponData;

            return null;
        }
    }


    public void Init(Player player, GamePlayManager gameplayManager)
    {
        this.player = player;
        WeaponPool.Init(player, gameplayManager);

        Eve.Listen<E_GameplayActiveWeapon>(SetWeapon, this);
        Eve.Listen<E_WeaponDurabilityChanged>(DurabilityChanged, this);
    }

    /// <summary>
    /// Does nothing when no weapon is held. Otherwise it restores the unarmed settings, including
    /// the combo cap of 18 used for FIST.
    /// </summary>
    public void UnuseWeapon(bool doPoof = false)
    {
        if (weaponData != null)
        {
            if (weaponData.weaponType == WeaponType.FIST)
            {
                Color c = thumb.color;
                c.a = 1;
                thumb.color = c;
            }

            // The special behaviour is parented back under the pool and deactivated before the
            // reference is dropped.
            if (specialWeaponBehaviour != null)
            {
                specialWeaponBehaviour.transform.SetParent(WeaponPool.transform);
                specialWeaponBehaviour.Deactivate();
                specialWeaponBehaviour = null;
            }

            leftHand.sprite = null;
            rightHand.sprite = null;
            weaponData = null;
            player.moveState.SetMovingSpeed(null);
            player.PlayerAnimator.SetWeaponType(WeaponType.FIST);
            player.combat.Combo.SetMaxHitCombo(true, 18);
        }
    }
    /// <summary>
    /// CurrentWeapon is updated before the resource check, so an early return leaves the new item
    /// recorded with the sprites, combo and speed unchanged.
    /// </summary>
    private void UseWeapon(string weapon)
    {
        weaponData = WeaponPool.GetWeapon(weapon);
        WeaponItemResources weaponResources = WeaponPool.GetWeaponResources(weapon);
        if (weaponResources == null)
            return;

        if (weapon != null)
        {
            switch (weaponData.weaponType)
            {
                case WeaponType.FIST:
                    player.combat.Combo.SetMaxHitCombo(true, 18);
                    break;

                case WeaponType.SHORT:
                    player.combat.Combo.SetMaxHitCombo(true, 3);
                    break;

                case WeaponType.MEDIUM:
                    player.combat.Combo.SetMaxHitCombo(true, 3);
                    break;

                case WeaponType.LONG:
                    player.combat.Combo.SetMaxHitCombo(true, 3);
                    break;

                case WeaponType.THROWABLE:
                    player.combat.Combo.SetMaxHitCombo(false, 2);
                    break;
            }
        }

        // Any previous special behaviour is released first, so at most one is attached at a time.
        if (specialWeaponBehaviour != null)
        {
            specialWeaponBehaviour.transform.SetParent(WeaponPool.transform);
            specialWeaponBehaviour.Deactivate();
            specialWeaponBehaviour = null;
        }

        if (weaponData.weaponRarety != Rarety.LEGENDARY)
        {
            leftHand.sprite = weaponResources.weaponSprite;

            // Fists use both hands and hide the thumb; thumb alpha goes back to 1 only in
            // UnuseWeapon.
            if (weaponData.weaponType == WeaponType.FIST)
            {
                rightHand.sprite = weaponResources.secondHandSprite;

                Color c = thumb.color;
                c.a = 0;
                thumb.color = c;
            }
            else
            {
                rightHand.sprite = null;
            }
        }
        else
        {
            leftHand.sprite = null;
            rightHand.sprite = null;

            // Legendary weapons draw through their special behaviour, parented to the left hand,
            // or to the right hand for fists.
            Transform parent = leftHand.transform;

            specialWeaponBehaviour = WeaponPool.GetSpecialWeapon(weaponData.weaponName);

            if (weaponData.weaponType == WeaponType.FIST)
            {
                parent = rightHand.transform;
            }

            if (specialWeaponBehaviour != null)
            {
                specialWeaponBehaviour.transform.SetParent(parent);
                specialWeaponBehaviour.SetWeapon();

                // One specific legendary weapon also shows both hand sprites and hides the thumb.
                if (weaponData.weaponName == "COCK SOCK")
                {
                    Color c = thumb.color;
                    c.a = 0;
                    thumb.color = c;

                    leftHand.sprite = weaponResources.weaponSprite;
                    rightHand.sprite = weaponResources.secondHandSprite;
                }
            }
        }

        player.PlayerAnimator.SetWeaponType(weaponData.weaponType);
        player.moveState.SetMovingSpeed(weaponData);
    }

    private void SetWeapon(BaseEvent bEvent)
    {
        E_GameplayActiveWeapon GE = bEvent as E_GameplayActiveWeapon;

        // A null or empty weapon name counts as unequipping, the same as Equip being false.
        if (GE.Equip)
        {
            if (!string.IsNullOrEmpty(GE.ActiveWeapon))
            {
                UseWeapon(GE.ActiveWeapon);
            }
            else
            {
                UnuseWeapon();
            }
        }
        else
        {
            UnuseWeapon();
        }
    }

    private void DurabilityChanged(BaseEvent bEvent)
    {
        E_WeaponDurabilityChanged WE = bEvent as E_WeaponDurabilityChanged;

        if (WE.RestoreDurability)
        {

        }
    }
}
