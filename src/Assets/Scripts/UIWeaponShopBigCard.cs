/*
 * Shows a weapon offered in the shop with its stat bars, rarity frame, glow and type icon, and
 * prices it by rarity for the purchase button. Init stores the game manager, passes the shop on to
 * the purchase button and hides the card data. SetCard then loads the weapon through the stored
 * game manager, fills in every field and reveals the card, so Init has to run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWeaponShopBigCard : MonoBehaviour
{
	// -----------------------------------
	// Fields
	// ------------------------------------
	public Image raretyFrame;
	public Image weaponTypeImage;
	public Image weaponImage;

	public Image damage;
	public Image speed;
	public Image durability;

	public Text weaponName;
	public Text description;

	public UIWeaponShopPurchaseButton purchaseButton;

	public Sprite commonRarety, rareRarety, legendaryRarety, shortWeapon, mediumWeapon, longWeapon, fistWeapons, ThrownWeapon;

	public Image LegendaryGlow;
	public GameObject cardData;

	private GameManager gameManager;
	private WeaponItem weapon;
	/// <summary>
	/// Price from HCSystem.HCCostFromRarity, recomputed on each SetCard.
	/// </summary>
	private int cost;

	// -----------------------------------
	// Methods
	// ------------------------------------
	public void Init(GameManager gameManager, WeaponShop weaponShop)
	{
		this.gameManager = gameManager;
		purchaseButton.Init(gameManager, weaponShop);


		// The card data starts hidden until SetCard reveals it.
		if ( cardData != null )
		{
			cardData.SetActive(false);
		}
	}

	public void SetCard(string weaponId)
	{
		weapon = gameManager.weaponLoader.GetWeaponData(weaponId);

		weaponName.text = weapon.weaponName;
		weaponImage.sprite = GameManager.Instance.weaponLoader.GetWeaponIcon(weaponId);
		description.text = weapon.description;

		// Same ranges as the other cards: damage 0–43, move speed −33–50, durability 7–30.
		// Example: move speed 50 fills the bar completely.
		damage.fillAmount = CalculateFillBar(weapon.damage, 0, 43);
		speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33,50);
		durability.fillAmount = CalculateFillBar(weapon.durability, 7, 30);

		damage.color = SetFillBarColor(damage.fillAmount);
		speed.color = SetFillBarColor(speed.fillAmount);
		durability.color = SetFillBarColor(durability.fillAmount);

		// The cost depends only on rarity; when a purchase button is assigned, it receives the
		// cost together with the weapon.
		cost = HCSystem.HCCostFromRarity(weapon.weaponRarety);

		if ( purchaseButton != null )
		{
			purchaseButton.SetGemsCount(weapon, cost);
		}

		// Cleared first so only the legendary branch shows the glow; other rarities outside the
		// cases keep the previous frame.
		LegendaryGlow.enabled = false;
		switch(weapon.weaponRarety)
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

		if (!cardData.activeSelf)
		{
			cardData.SetActive(true);
		}
	}

	Color SetFillBarColor(float value)
	{
		// Above 0.66 is green, above 0.33 is orange, and anything else is red.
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
		// Example: durability 30 gives 1, 7 gives 0 and 18.5 gives 0.5.
		number = ((value - Min)/(Max - Min))*100;

		return  (number/ 100) * 1;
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
}
