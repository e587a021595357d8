/*
 * Shows one selectable weapon in the selection list: its icon, a rarity frame, a glow for
 * legendaries and an equipped marker. Picking it reports the weapon's name to the WeaponSelection
 * passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectionSlot : MonoBehaviour {

	public Button equipButton;
	public Image raretyImage;
	public Image weaponImage;
	public Image equipedImage;
	public Image legendaryGlow;

	public Sprite commonRarety;
	public Sprite rareRarety;
	public Sprite legendaryRarety;

	public WeaponItem Weapon {
		get {
			return weapon;
		}
	}

	WeaponItem weapon;
	WeaponSelection weaponSelection;

	/// <summary>
	/// A slot starts unequipped and clickable until WeaponIsEquiped says otherwise.
	/// </summary>
	void Awake () {
		equipedImage.enabled = false;
		equipButton.enabled = true;		
	}

	public void Init (WeaponLoader weaponLoader, WeaponSelection weaponSelection, string weaponId) {
		this.weaponSelection = weaponSelection;

		weapon = weaponLoader.GetWeaponData(weaponId);

		weaponImage.sprite = weaponLoader.GetWeaponIcon (weaponId);
		// A rarity not listed leaves both the frame sprite and the glow state as they were.
		switch (weapon.weaponRarety) {
		case Rarety.COMMON:
			raretyImage.sprite = commonRarety;
			legendaryGlow.enabled = false;
			break;
		case Rarety.RARE:
			raretyImage.sprite = rareRarety;
			legendaryGlow.enabled = false;
			break;
		case Rarety.LEGENDARY:
			raretyImage.sprite = legendaryRarety;
			legendaryGlow.enabled = true;
			break;
		}	
	}

	/// <summary>
	/// An equipped weapon shows its marker and switches its equip button off, so it cannot be
	/// equipped twice.
	/// </summary>
	public void WeaponIsEquiped (bool equiped) {
		equipedImage.enabled = equiped;
		equipButton.enabled = !equiped;
	}

	/// <summary>
	/// Depends on Init having set weapon and weaponSelection.
	/// </summary>
	public void SelectWeapon () {
		weaponSelection.WeaponSelected (weapon.weaponName);
	}
}
