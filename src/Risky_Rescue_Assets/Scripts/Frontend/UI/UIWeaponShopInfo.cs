/*
 * Writes the weapon-pack price from the remote configuration into both price labels when the
 * object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopInfo : MonoBehaviour {

	public Text priceOne, priceTwo;

	void Awake () {
		priceOne.text = PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost.ToString ();
		priceTwo.text = PrefabMonoSingleton<GameManager>.Instance.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost.ToString ();
	}
}
