/*
 * Static front for weapon points. The balance lives in the game loader's data, and every write
 * through AvailablePoints saves the game data at once. It maps rarities to configured award
 * amounts, forwards icon animations to the singleton's animation component and shows or hides the
 * points counter.
 */
using UnityEngine;

public class WeaponPointsSystem : PrefabMonoSingleton< WeaponPointsSystem >
{

	public static int AvailablePoints
	{

		get
		{

			return PrefabMonoSingleton< GameManager >.Instance.gameLoader.GetWeaponPoints() ;

		}

		set
		{

			PrefabMonoSingleton< GameManager >.Instance.gameLoader.GameData.currentWeaponsPoints = value;
			PrefabMonoSingleton< GameManager >.Instance.gameLoader.GameDataSave();

		}

	}

	public static int GetPointsFromRarety( Rarety rarity )
	{

		switch ( rarity )
		{

			// Common, rare and legendary map to configured tiers 1, 2 and 3; any other rarity
			// awards 0.
			case Rarety.COMMON		: return PrefabMonoSingleton< GameManager >.Instance.amazonManager.configHandler.Configuration.weapons_points_award_tier_1;
			case Rarety.RARE		: return PrefabMonoSingleton< GameManager >.Instance.amazonManager.configHandler.Configuration.weapons_points_award_tier_2;
			case Rarety.LEGENDARY	: return PrefabMonoSingleton< GameManager >.Instance.amazonManager.configHandler.Configuration.weapons_points_award_tier_3;
		
			default: return 0;

		}

	}

	public static void Init()
	{
		// Keeps the singleton's object alive across scene loads.
		DontDestroyOnLoad( PrefabMonoSingleton< WeaponPointsSystem >.Instance.gameObject );
	}


	public static int Credit( int points )
	{

		// Reads the stored balance, adds to it and saves through the setter; returns the amount
		// credited, not the new balance.
		AvailablePoints += points;

		return points;
	}

    public static void AnimateCreditFrom( int points, Vector3 pos, float delay = 0 )
    {

        PrefabMonoSingleton< WeaponPointsSystem >.Instance.GetComponent< WeaponPointsAwardAnimation >().AnimateCreditFrom( points, pos, delay );

    }

    public static void AnimateAwardTo( int points, Vector3 pos )
    {

        PrefabMonoSingleton< WeaponPointsSystem >.Instance.GetComponent< WeaponPointsAwardAnimation >().AnimateAwardTo( points, pos );

    }

	public static void Spend()
	{
		
		// Spends at most one point; an empty balance is left unchanged.
		if( AvailablePoints < 1 )
		{
			return;
		}

		if( AvailablePoints > 0 )
		{
			AvailablePoints--;
		}


	}

	public static bool HasPoints
	{

		get
		{

			return AvailablePoints > 0;

		}

	}

	public static void Show()
	{

		PrefabMonoSingleton< WeaponPointsSystem >.Instance.GetComponent< WeaponPointsSystemRenderer >().Show();
		FindObjectOfType< WeaponPointsDisplayPanelController >().Show();
	}

	public static void Hide()
	{

		PrefabMonoSingleton< WeaponPointsSystem >.Instance.GetComponent< WeaponPointsSystemRenderer >().Hide();

	}


}
