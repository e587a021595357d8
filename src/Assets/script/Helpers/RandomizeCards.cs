/*
 * Draws random owned weapons for the inventory slots and reports them through a callback.
 * RandomizeWeapons flashes one card per available slot and, for each card, calls DoRandomize,
 * which draws weapons from the loader while trying to avoid repeats, logs a random-selection
 * analytics event and returns the list. Init must supply the GameManager before RandomizeWeapons
 * is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomizeCards : MonoBehaviour
{
    public RandomizeCard[] randomizeCards;
    GameManager gameManager;
    public delegate void RandomDelegate(List<string> randomWeapons);


    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    public void RandomizeWeapons(RandomDelegate callback)
    {
        // The callback runs once per slot, each time with a newly drawn list of AvailableSlots
        // weapons; with 3 slots, cards 0 to 2 flash and the callback receives three separate
        // 3-weapon lists. randomizeCards needs at least AvailableSlots entries.
        for (int i = 0; i < gameManager.inventory.AvailableSlots; i++)
        {
            randomizeCards[i].Init(this);
            List<string> weapons = DoRandomize();

            callback(weapons);
        }
    }

    List<string> DoRandomize()
    {
        List<string> selectedWeapons = new List<string>();

        for (int i = 0; i < gameManager.inventory.AvailableSlots; i++)
        {
            int tryCount = 0;
            string weapon = gameManager.weaponLoader.GetRandomOwnedWeapon();
            bool duplicate = selectedWeapons.Exists(item => item == weapon);

            // Each slot gets at most 10 redraws, and if the 11th draw still repeats, the duplicate
            // is kept. For example, with two owned weapons and three slots, the third pick must
            // repeat.
            while (duplicate == true && tryCount < 10)
            {
                tryCount++;
                weapon = gameManager.weaponLoader.GetRandomOwnedWeapon();
                duplicate = selectedWeapons.Exists(item => item == weapon);
            }

            selectedWeapons.Add(weapon);
        }

        AnalyticsHelper.WeaponSelect(AdActions.IS.RANDOM);
        return selectedWeapons;
    }
}
