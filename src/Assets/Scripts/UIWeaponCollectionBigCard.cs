/*
 * Displays details for a weapon picked from the collection grid: name, icon, description, three
 * stat bars coloured by fill, a rarity sprite with a glow for legendary items, and a weapon-type
 * icon. While enabled it listens to the static UIWeaponCollectionSlot.Event_ButtonPressed. Each
 * press reveals the hidden card data and refills it from the weapon loader.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponCollectionBigCard : MonoBehaviour
{
	public Image raretyImage;
	public Image weaponTypeImage;

	public Image weaponImage;

	public Image damage;
	public Image speed;
	public Image durability;

	public Text weaponName;
	public Text description;

	public Sprite commonRarety, rareRarety, legendaryRarety, shortWeapon, mediumWeapon, longWeapon, fistWeapons, ThrownWeapon;

	public GameObject cardData;
	public Image LegendaryGlow;

	/// <summary>
	/// The last weapon shown, replaced on each slot press.
	/// </summary>
	private WeaponItem weapon;

	private void Awake()
	{
		// Falls back to a scene-wide search by object name when the glow isn't assigned; OnEnable
		// repeats the same fallback.
		if ( LegendaryGlow == null )
		{
			LegendaryGlow = GameObject.Find("Legendary Glow").GetComponent<Image>();
		}
	}

	private void OnEnable()
	{
		// The event is static, so the matching removal in OnDisable stops a disabled card from
		// receiving presses; the card data stays hidden until the first press.
		UIWeaponCollectionSlot.Event_ButtonPressed += UIWeaponSlot_Event_ButtonPressed;
		cardData.SetActive(false);

		if ( LegendaryGlow == null )
		{
			LegendaryGlow = GameObject.Find("Legendary Glow").GetComponent<Image>();
		}
	}

	private void OnDisable()
	{
		UIWeaponCollectionSlot.Event_ButtonPressed -= UIWeaponSlot_Event_ButtonPressed;
	}

	public void InitCard(string weaponId)
	{
		weapon = GameManager.Instance.weaponLoader.GetWeaponData(weaponId);

		weaponName.text = weapon.weaponName;
		weaponImage.sprite = GameManager.Instance.weaponLoader.GetWeaponIcon(weaponId);
		description.text = weapon.description;

		// Each stat maps onto its own range: damage 0–43, move speed −33–50, durability 7–30.
		// Example: damage 21.5 gives 0.5, which is coloured orange.
		damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
		speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33, 50);
		durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);

		damage.color = SetFillBarColor(damage.fillAmount);
		speed.color = SetFillBarColor(speed.fillAmount);
		durability.color = SetFillBarColor(durability.fillAmount);

		// Locked weapons show their icon tinted black; unlocked ones use the plain white tint.
		if ( !weapon.unlocked )
		{
			weaponImage.color = Color.black;
		}
		else
		{
			weaponImage.color = Color.white;
		}

		// The glow is switched off first so only the legendary case turns it back on; a rarity
		// outside the three cases keeps the previous rarity sprite.
		LegendaryGlow.enabled = false;

		switch (weapon.weaponRarety)
		{
			case Rarety.COMMON:
				raretyImage.sprite = commonRarety;
				break;
			case Rarety.RARE:
				raretyImage.sprite = rareRarety;
				break;
			case Rarety.LEGENDARY:
				raretyImage.sprite = legendaryRarety;
				LegendaryGlow.enabled = true;
				break;
		}

		ChooseWeaponType(weapon.weaponType);


	}

	Color SetFillBarColor(float value)
	{
		// Above 0.66 is green, above 0.33 is orange (255,165,0), and anything else is red; exactly
		// 0.66 counts as orange.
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
		// Computes the linear position of value within Min..Max; the ×100 and ÷100 cancel.
		// Example: move speed 8.5 gives (8.5+33)/83 = 0.5. Values outside the range come out below
		// 0 or above 1.
		number = ((value - Min) / (Max - Min)) * 100;

		return (number / 100) * 1;
	}

	void ChooseWeaponType(WeaponType weaponType)
	{
		// Types outside the five cases keep the previous icon.
		switch (weaponType)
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

	void UIWeaponSlot_Event_ButtonPressed(string weapon)
	{
		if ( !cardData.activeSelf)
		{
			cardData.SetActive(true);
		}
		InitCard(weapon);
	}
}
