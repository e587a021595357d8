/*
 * Fills a large weapon card from a weapon ID: name, description, icon, three stat bars, rarity
 * frame and type icon. InitCard reads the data through the game manager's weapon loader, maps each
 * stat into a bar fill, colors each bar from its fill, then applies the rarity and type sprites;
 * subclasses can override the rarity step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBigCardBase:MonoBehaviour
{
	public bool animate = false;
	public Image raretyFrame;
	public Image weaponTypeImage;
	public Image weaponImage;
	public Image damage;
	public Image speed;
	public Image durability;
	public Image LegendaryGlow;
	public Text weaponName;
	public Text weaponDescription;
	public Sprite commonRarety;
	public Sprite rareRarety;
	public Sprite legendaryRarety;
	public Sprite shortWeapon;
	public Sprite mediumWeapon;
	public Sprite longWeapon;
	public Sprite fistWeapons;
	public Sprite ThrownWeapon;

	protected WeaponItem weapon;
	protected Color currentBgColor;
		
	private void Awake()
	{
		if (LegendaryGlow == null)
		{
			// Falls back to scene-wide lookups by object name when these fields are unassigned in
			// the inspector.
			LegendaryGlow = GameObject.Find("Legendary Glow").GetComponent<Image>();
		}

		if (weaponDescription == null)
		{
			weaponDescription = GameObject.Find("Description").GetComponent<Text>();
		}
	}

	public void InitCard(string weaponId)
	{
		weapon = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponData(weaponId);

		weaponName.text = weapon.weaponName;
			
		if (weaponDescription != null)
		{
			weaponDescription.text = weapon.description;
		}

		weaponImage.sprite = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponIcon(weaponId);

		// Each stat has its own range: damage 21.5 maps to 0.5 over 0 to 43, speed 8.5 to 0.5 over
		// -33 to 50, durability 18.5 to 0.5 over 7 to 30.
		damage.fillAmount = CalculateFillBar(weapon.damage, 0.0f, 43.0f);
		speed.fillAmount = CalculateFillBar(weapon.moveSpeed, -33.0f, 50.0f);
		durability.fillAmount = CalculateFillBar(weapon.durability, 7.0f, 30.0f);

		// Colors read the fill back from the Image, which Unity clamps to 0..1, so out-of-range
		// stats color as full or empty.
		damage.color = SetFillBarColor(damage.fillAmount);
		speed.color = SetFillBarColor(speed.fillAmount);
		durability.color = SetFillBarColor(durability.fillAmount);

		// Glow is turned off first and re-enabled only for legendary weapons.
		LegendaryGlow.enabled = false;

		SetColorRarity(weapon.weaponRarety);
		ChooseWeaponType(weapon.weaponType);
	}

	protected virtual void SetColorRarity(Rarety rarety)
	{
		// Values without a case leave the frame sprite unchanged.
		switch (rarety)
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
	}

	private Color SetFillBarColor(float value)
	{
		// Above 0.66 green, above 0.33 orange, otherwise red; a fill of 0.5 gives orange.
		if (value > 0.66f)
		{
			return new Color(0.0f, 1.0f, 0.0f);
		}
		else if (value > 0.33f)
		{
			return new Color(1.0f, 0.647f, 0.0f);
		}
		else
		{
			return new Color(1.0f, 0.0f, 0.0f);
		}
	}

	private float CalculateFillBar(float value, float Min, float Max)
	{
		// The multiply and divide by 100 cancel, leaving (value - Min) / (Max - Min).
		float normalized = (value - Min) / (Max - Min) * 100.0f;
		return normalized / 100.0f * 1.0f;
	}
		
	private void ChooseWeaponType(WeaponType weaponType)
	{
		// Types without a case keep the previous sprite.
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
