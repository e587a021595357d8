/*
 * Applies the "not available" look to a showroom weapon: it tints the weapon sprite and shows the
 * bulb-off sprite. Each look is applied only the first time its renderer is found.
 */
using UnityEngine;

public class UIShowRoomWeapon : MonoBehaviour{

	const string weaponSprite = "Weapon_Sprite";
	const string bulbSprite = "bulb";
	
	public string weaponName;

	SpriteRenderer weapon, bulb;

	public void UnlockWeapon (Color hidedColor, Sprite bulbOff) {
		if (weapon == null) {
			// FindChild looks for a direct child with this exact name. A missing child or renderer
			// is skipped without error.
			Transform c = transform.FindChild(weaponSprite);
			if (c != null) {
				weapon = c.GetComponent<SpriteRenderer>();
			}

			if (weapon != null) {
				weapon.color = hidedColor;
			}
		}
		
		if (bulb == null) {
			Transform c = this.transform.FindChild(bulbSprite);
			if (c != null) {
				bulb = c.GetComponent<SpriteRenderer>();
			}

			if (bulb != null) {
				bulb.sprite = bulbOff;
			}
		}
	}
}
