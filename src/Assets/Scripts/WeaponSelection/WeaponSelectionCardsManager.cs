/*
 * Builds the weapon selection grid, laying out unlocked weapon names as slot cards on pages of
 * eight under a mask, with equipped weapons marked. Init must run before Open, which spawns pages
 * and cards and subscribes to the filter event. Close destroys them, resets the mask and
 * unsubscribes. Applying a filter rebuilds the grid from the chosen rarity, weapon type or full
 * list, with equipped weapons removed.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using AssemblyCSharp;

public class WeaponSelectionCardsManager : MonoBehaviour
{
	/// <summary>
	/// Cards per page; SpawnPages and SpawnWeapons both split on it.
	/// </summary>
	const int pageCount = 8;

    public UIWeaponSelectionSlot slotPrefab;
 	public UIPageHandler pagePrefab;
	public Transform maskParent;
	PageAnimator pageAnimator;
	/// <summary>
	/// Index of the page receiving cards; only Clear resets it to 0.
	/// </summary>
	int pageCounter = 0;

	List< UIPageHandler > pages = new List< UIPageHandler >();
    List< UIWeaponSelectionSlot > spawnedSlots = new List< UIWeaponSelectionSlot >();

    MainMenuManager mainMenuManager;
    WeaponSelection weaponSelection;

    public void Init( MainMenuManager mainMenuManager, WeaponSelection weaponSelection )
    {
        this.mainMenuManager = mainMenuManager;
        this.weaponSelection = weaponSelection;
		pageAnimator = GetComponent< PageAnimator >();
		pageAnimator.Init();
    }

    public void Open()
    {

		List< string > weapons = mainMenuManager.GameManager.weaponLoader.GetUnLockedWeapons( true );
        SpawnPages(weapons.Count);
		SpawnWeapons( weapons );

        RefreshCards();

        // Each Open adds a handler, so it must be paired with Close, or the handler runs once per
        // extra subscription.
        UIFilterButton.Event_FilterApplied += WeaponSelection_Event_FilterApplied;
    }

    public void Close()
    {
        Clear();
		// After the pages are destroyed, the mask gets a fixed width and x position back.
		maskParent.GetComponent< RectTransform >().sizeDelta = new Vector2( 1130, maskParent.GetComponent< RectTransform >().sizeDelta.y );
		maskParent.localPosition = new Vector3( -29, maskParent.localPosition.y, maskParent.localPosition.z);
        UIFilterButton.Event_FilterApplied -= WeaponSelection_Event_FilterApplied;
    }

    public void RefreshCards()
    {

        string[] equippedWeapons = mainMenuManager.GameManager.inventory.Weapons.ToArray();
        foreach ( UIWeaponSelectionSlot obj in spawnedSlots )
        {
            // A card is marked equipped when its weapon name appears in the inventory's weapon
            // list.
            if ( equippedWeapons.Contains( obj.Weapon.weaponName ) )
            {
                obj.WeaponIsEquiped( true );
            }
            else
                obj.WeaponIsEquiped( false );
        }
    }

    void SpawnWeapons( List< string > weapons )
    {
        if ( weapons != null && weapons.Count > 0 )
        {
			
			for ( int i = 0; i < weapons.Count; i++ )
			{
				
				// Moves to the next page every eight cards: indexes 0-7 go to page 0 and 8-15 to
				// page 1. The pages must already exist, so SpawnPages runs first with the same
				// count.
				if( i > 0 && i % pageCount == 0 )
				{
					pageCounter ++;
				}

				UIWeaponSelectionSlot instance = Instantiate( slotPrefab );
				instance.transform.SetParent( pages[ pageCounter ].transform );
				instance.name = "WS " + weapons[ i ];
				instance.transform.localScale = Vector3.one;
				instance.Init( mainMenuManager.GameManager.weaponLoader, weaponSelection, weapons[ i ] );
				spawnedSlots.Add( instance );
			}

        }

    }

	void SpawnPages( int count )
	{

		// Always one more than the integer division: 5 weapons give 1 page, 8 give 2, 17 give 3,
		// and 0 still give 1.
		int pagesToSpawn = ( count / pageCount ) + 1;

		for ( int i = 0; i < pagesToSpawn; i++ ) 
		{
			UIPageHandler instance = Instantiate( pagePrefab );
			instance.transform.SetParent( maskParent, false );
			instance.transform.localScale = Vector3.one;
			instance.name = "Page " + ( i + 1 );

			pages.Add( instance );

		}

		pageAnimator.IncreaseWidth( pagesToSpawn );

	}

    List< string > FilterEquipedWeapons( List< string > allWeapons )
    {
        
		// Null entries are skipped. For each equipped name only the first matching entry is
		// removed from the list, which is changed in place and returned.
		string[] equipedWeapons = mainMenuManager.GameManager.gameLoader.GameData.equipedWeapons;
        
		for ( int i = 0; i < equipedWeapons.Length; i++ )
		{
			if ( equipedWeapons [ i] != null )
			{
				
				string weaponName = equipedWeapons[ i ];
				string equipedItem = allWeapons.Find( ( string item ) => item == weaponName );

                if ( equipedItem != null )
                {
                    allWeapons.Remove(equipedItem);
                }
            }
        }

        
        return allWeapons;
    }

    void Clear()
	{

		for ( int i = 0; i < spawnedSlots.Count; i++ )
		{
			Destroy( spawnedSlots[ i ].gameObject );
		}

		for ( int i = 0; i < pages.Count; i++ )
		{
			Destroy( pages[ i ].gameObject );
		}


		spawnedSlots.Clear();
		pages.Clear();
		pageCounter = 0;
	}

	void WeaponSelection_Event_FilterApplied( UIWeaponFilter.Filters filter )
    {

        // Destroys the current cards and pages and resets the page counter before rebuilding.
        Clear();

        // Stays empty for a filter not listed below, which leaves one page with no cards.
        List< string > weapons = new List< string >();

        switch ( filter )
        {
			case UIWeaponFilter.Filters.COMMON 		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByRarety( Rarety.COMMON );
                break;

			case UIWeaponFilter.Filters.RARE 		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByRarety( Rarety.RARE );
                break;

			case UIWeaponFilter.Filters.LEGENDARY 	: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByRarety( Rarety.LEGENDARY );
                break;

			case UIWeaponFilter.Filters.FISTS		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByWeaponType( WeaponType.FIST );
                break;

			case UIWeaponFilter.Filters.MEDIUM 		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByWeaponType( WeaponType.MEDIUM );
                break;

			case UIWeaponFilter.Filters.SHORT 		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByWeaponType( WeaponType.SHORT );
                break;

			case UIWeaponFilter.Filters.LONG 		: 
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByWeaponType( WeaponType.LONG );
                break;

			case UIWeaponFilter.Filters.THROW 		:
				
                weapons = mainMenuManager.GameManager.weaponLoader.GetUnlockedWeaponsByWeaponType( WeaponType.THROWABLE );
                break;

			case UIWeaponFilter.Filters.FAVOURITE	: 
				
				// The favourite filter loads the same list Open uses.
				weapons = mainMenuManager.GameManager.weaponLoader.GetUnLockedWeapons( true ); 
				break;
        }

		// Unlike Open, filtered views drop equipped weapons, and RefreshCards is not called here.
		weapons = FilterEquipedWeapons( weapons );

		SpawnPages( weapons.Count );
        SpawnWeapons( weapons );
    }
}
