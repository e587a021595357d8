/*
 * Shows the selected weapon's details on the loadout selection screen and wires its equip button
 * to the chosen slot. Init must supply the weapon loader before any SetCard call. SetCard fills
 * the name, icon, description and three stat bars, sets the rarity frame, legendary glow and type
 * icon, and then reveals the card data. DeactivateCard hides the card data again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponSelectionBigCard : MonoBehaviour
{
	// -----------------------------------
	// Fields
	// -----------------------------------
	public Image raretyFrame;
	public Image weaponTypeImage;
	public Image weaponImage;

	public Image damage;
	public Image speed;
	public Image durability;

	public Text weaponName;
	public Text description;

	public UIWeaponSelectionEquipButton equipButton;

	public Sprite commonRarety, rareRarety, legendaryRarety, shortWeapon, mediumWeapon, longWeapon, fistWeapons, ThrownWeapon;

	public GameObject cardData;
	public Image LegendaryGlow;

	private WeaponItem weapon;
	/// <summary>
	/// Set by Init and null until then, so SetCard depends on Init having run.
	/// </summary>
	private WeaponLoader weaponLoader;


	// -----------------------------------
	// Methods
	// -----------------------------------
	public void Init(WeaponLoader weaponLoader)
	{
		this.weaponLoader = weaponLoader;
	}

	public void SetCard(WeaponSelection weaponSelection, string weaponId, int slotIndex)
	{
		weapon = weaponLoader.GetWeaponData(weaponId);

		weaponName.text = weapon.weaponName;
		weaponImage.sprite = weaponLoader.GetWeaponIcon(weaponId);
		description.text = weapon.description;

		// Ranges: damage 0–43, move speed −33–50, durability 7–30. Example: durability 18.5 gives
		// (18.5−7)/23 = 0.5, which is orange.
		damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
		speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33, 50);
		durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);

		damage.color = SetFillBarColor(damage.fillAmount);
		speed.color = SetFillBarColor(speed.fillAmount);
		durability.color = SetFillBarColor(durability.fillAmount);

		// The equip button receives the selection screen, weapon id and slot index, so equipping
		// targets that slot.
		equipButton.Init(weaponSelection, weaponId, slotIndex);

		// Cleared first so only the legendary case enables the glow; rarities outside the three
		// cases keep the previous frame.
		LegendaryGlow.enabled = false;
		switch (weapon.weaponRarety)
		{
			case Rarety.COMMON:
				raretyFrame.sprite = commonRarety;
				break;
			case Rarety.RARE:
				raretyFrame.sprite = rareRarety;
				break;
			case Rarety.LEGENDARY:
				raretyFrame.sprite = legendaryRarety;
				LegendaryGlow.enabled = true;
				break;
		}

		ChooseWeaponType(weapon.weaponType);

		ActivateCard();
	}

	public void ActivateCard()
	{
		// Both toggles check activeSelf first, so repeated calls leave the object as it is.
		if (!cardData.activeSelf)
		{
			cardData.SetActive(true);
		}
	}

	public void DeactivateCard()
	{
		if (cardData.activeSelf)
		{
			cardData.SetActive(false);
		}
	}

	Color SetFillBarColor(float value)
	{
		// Thresholds: above 0.66 is green, above 0.33 is orange, and anything else is red.
		// Example: 0.7 is green, 0.5 is orange, 0.2 is red.
		if (value > 0.66f)
		{
			return Color.green;
		}
		if (value > 0.33f)
		{
			return new Color(1f, 165f / 255f, 0f);
		}
		return Color.red;
	}

	float CalculateFillBar(float value, float Min, float Max)
	{
		float number;
		// Computes the fraction of the way from Min to Max; the ×100 and ÷100 cancel. Example:
		// damage 43 gives 1 and damage 0 gives 0.
		number = ((value - Min) / (Max - Min)) * 100;

		return (number / 100) * 1;
	}

	void ChooseWeaponType(WeaponType weaponType)
	{
		// Types outside the five cases leave the icon unchanged.
		switch(weaponType)
		{
			case WeaponType.FIST:
				weaponTypeImage.sprite = fistWeapons;
				break;
			case WeaponType.SHORT:
				weaponTypeImage.sprite = shortWeapon;
				break;
			case WeaponType.MEDIUM:
				weaponTypeImage.sprite = mediumWeapon;
				break;
			case WeaponType.LONG:
				weaponTypeImage.sprite = longWeapon;
				break;
			case WeaponType.THROWABLE:
				weaponTypeImage.sprite = ThrownWeapon;
				break;
		}
	}
}
