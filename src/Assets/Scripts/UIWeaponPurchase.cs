/*
 * Runs the reveal of a newly obtained weapon. It shows the weapon's card, brings in the shield and
 * awards rarity-based points after a short delay. A tap then continues to the collection stamp
 * panel. The weapon id is the first parameter of the panel passed to Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIWeaponPurchase : UIBigCardBase
{
	// ------------------------------------
	// Fields
	// -----------------------------------
	public Image background;
	public Color[] bgColors;
	public GameplayPanel panel;
	public UIWeaponShieldAnimator shield;
	public AwardAnimation awardAnimation;

	/// <summary>
	/// Blocks taps until the points animation has had a second to play.
	/// </summary>
	private bool screenTapEnabled;

	// ------------------------------------
	// Methods
	// -----------------------------------
	public void Init(GameplayPanel panel)
	{
		this.panel = panel;
		Begin();
	}

	private void Begin()
	{
		screenTapEnabled = false;
		InitCard((string)panel.Parameters[0]);
		shield.Init(GameManager.Instance);
		shield.BringShield();
		StartCoroutine(GiveWeaponPoints());
	}

	IEnumerator GiveWeaponPoints()
	{
		yield return new WaitForSeconds(0.25f);

		// Points depend only on rarity; the credit animation starts at the rarity frame's
		// position.
		int points = WeaponPointsSystem.GetPointsFromRarety(weapon.weaponRarety);

		shield.UpdatePoints(points, true);
		shield.StartCounterAnimation();

		awardAnimation.AnimateCredit(points, raretyFrame.transform.position);
		yield return new WaitForSeconds(1f);
		screenTapEnabled = true;
	}

	protected override void SetColorRarity(Rarety rarety)
	{
		// bgColors needs at least three entries, ordered common, rare, legendary.
		switch (rarety)
		{
			case Rarety.COMMON:
				currentBgColor = bgColors[0];
				break;

			case Rarety.RARE:
				currentBgColor = bgColors[1];
				break;

			case Rarety.LEGENDARY:
				currentBgColor = bgColors[2];
				break;
		}
		background.color = currentBgColor;
		base.SetColorRarity(rarety);
	}

	public void OnScreenTap()
	{
		if (!screenTapEnabled)
		{
			return;
		}

		if ( LoadingManager.ActiveScene == "Main Menu" )
		{
			MonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Collection Stamp Panel", (string)panel.Parameters[0]);
		}
		else
		{
			// Outside the main menu a second string parameter is passed;
			// UIWeaponStamp.OnBackButtonPress loads a string second parameter as the back target
			// instead of just closing.
			MonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Collection Stamp Panel", (string)panel.Parameters[0], "Game Over Panel");
		}
	}
}
