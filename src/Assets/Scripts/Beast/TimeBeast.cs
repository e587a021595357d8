/*
 * Pet that counts weapon-broke events from UIWheel against the number of weapons equipped when
 * gameplay starts. When the two counts are equal, it raises a durability-changed event for the
 * weapon that just broke, using that weapon's loaded name and durability with the flag set to
 * true.
 */
using UnityEngine;

public class TimeBeast : BeastPetBase, EventListener
{
	private int brokenWeapons;
	private int equipedWeapons;

	void OnEnable ()
	{
		UIWheel.Event_WeaponBroke += UIWheel_Event_WeaponBroke;
	}

	void OnDisable ()
	{
		UIWheel.Event_WeaponBroke -= UIWheel_Event_WeaponBroke;
	}

	public override void Init (GamePlayManager gameplayManager)
	{
		base.Init (gameplayManager);

		Eve.Listen<E_GameplayInitWeapons> (EquipWeapons, this);
	}

	private void UIWheel_Event_WeaponBroke (string weapon)
	{
		brokenWeapons ++;
		if(equipedWeapons == brokenWeapons){
			WeaponItem weaponData = gameplayManager.GameManager.weaponLoader.GetWeaponData(weapon);
			Eve.TriggerEvent(new E_WeaponDurabilityChanged(weaponData.weaponName, weaponData.durability, true));
		}
	}

	private void EquipWeapons (BaseEvent bEvent)
	{
		E_GameplayInitWeapons e = bEvent as E_GameplayInitWeapons;

		int weaponNumber = 0;
		// Only non-empty names count, so empty slots do not raise the total needed.
		foreach (string weapon in e.Weapons) {
			if(!string.IsNullOrEmpty(weapon))
				weaponNumber ++;
		}
		equipedWeapons = weaponNumber;
	}
}
