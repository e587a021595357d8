/*
 * Finds every showroom weapon in the scene when it wakes and dims those whose weapon is still
 * locked in the weapon loader's list. The scene search replaces anything assigned to allWeapons in
 * the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWeaponsShowRoomCollection : MonoBehaviour {

	public Sprite bulbOff;
	public Color hidedColor;

	public UIShowRoomWeapon[] allWeapons;

	void Awake () {
		allWeapons = FindObjectsOfType (typeof(UIShowRoomWeapon)) as UIShowRoomWeapon[];
		CheckWeaponsIfAreUnlocked ();
	}

	void CheckWeaponsIfAreUnlocked () {
		List<WeaponItem> Weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.WeaponList;
		foreach (UIShowRoomWeapon weaponShow in allWeapons) {
			// Weapons are matched by name. A showroom entry with no matching weapon is left as it
			// is.
			WeaponItem weapon = Weapons.Find (item => item.weaponName == weaponShow.weaponName);

			if (weapon != null) {
				if (!weapon.unlocked) {
					weaponShow.UnlockWeapon (hidedColor, bulbOff);
				}
			}
		}
	}
}
