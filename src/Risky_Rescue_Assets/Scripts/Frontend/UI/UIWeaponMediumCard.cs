/*
 * Fills a weapon card from the weapon loader's data: name, icon, three stat bars, rarity frame,
 * legendary glow and weapon-type icon. Each stat is scaled into a 0–1 bar fill between fixed
 * bounds. The bar colour is then chosen from that fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponMediumCard : MonoBehaviour {

	public bool animate;

	public Image raretyFrame;
	public Image weaponTypeImage;

	public Image weaponImage;
	public Image damage;
	public Image speed;
	public Image durability;

	public Text weaponName;

	public Sprite commonRarety;
	public Sprite rareRarety;
	public Sprite legendaryRarety;

	public Sprite shortWeapon;
	public Sprite mediumWeapon;
	public Sprite longWeapon;
	public Sprite fistWeapons;
	public Sprite ThrownWeapon;

	public Image LegendaryGlow;
	
	WeaponItem weapon;


	public void InitCard (string weaponId) {

		// When no glow is assigned, a scene object named "Legendary Glow" is looked up instead.
		if (LegendaryGlow == null) {
			LegendaryGlow = GameObject.Find("Legendary Glow").GetComponent<Image>();
		}

		weapon = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponData (weaponId);

		weaponName.text = weapon.weaponName;
		weaponImage.sprite = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponIcon (weaponId);

		// The stat bounds are damage 0–43, move speed -33–50 and durability 7–30. For example,
		// moveSpeed 8.5 gives (8.5 + 33) / 83 = 0.5.
		damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);

		speed.fillAmount = CalculateFillBar (weapon.moveSpeed, -33, 50);

		durability.fillAmount = CalculateFillBar (weapon.durability, 7, 30);

		damage.color = SetFillBarColor (damage.fillAmount);
		speed.color = SetFillBarColor (speed.fillAmount);
		durability.color = SetFillBarColor (durability.fillAmount);

		// The glow is switched off first so that a reused card only shows it for LEGENDARY. Any
		// other rarity, or a type not listed, leaves the previous frame or type sprite in place.
		LegendaryGlow.enabled = false;

		switch (weapon.weaponRarety) {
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
		
		ChooseWeaponType (weapon.weaponType);
	}

	/// <summary>
	/// Above 0.66 is green, above 0.33 is orange, and anything else is red. Exactly 0.66 is orange.
	/// </summary>
	Color SetFillBarColor(float value){
		
		if (value > 0.66f) {
			return Color.green;
		} else if(value >0.33f){
			return new Color(1f, 0.65f, 0);
		} else{
			return Color.red;
		}
	}
	
	/// <summary>
	/// Returns (value - Min) / (Max - Min), reached through a percentage. The result is not clamped
	/// here: values outside Min..Max give a fill below 0 or above 1, and Min equal to Max divides
	/// by zero.
	/// </summary>
	float CalculateFillBar(float value, float Min, float Max){
		
		float minMaxRange;
		float actualWeaponValue;
		
		float percentage;
		float fillPercentage;
		
		minMaxRange = Max - Min;
		actualWeaponValue = value - Min;
		
		percentage = (100 * actualWeaponValue)/ minMaxRange;
		fillPercentage = percentage/100 * 1;
		
		return fillPercentage;
	}

	void ChooseWeaponType(WeaponType weaponType){
		switch (weaponType) {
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
