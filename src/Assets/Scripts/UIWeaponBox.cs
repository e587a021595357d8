/*
 * Shows the player's currency progress toward a weapon box as "current/cost", animates the poster
 * once the cost is reached, and opens the box when asked. Init caches the poster's starting
 * sprite, subscribes IllumiCollected to E_PlayerCollectedIllumi and reads the cost from
 * configuration. Until Init runs, maxIllumi is 0, so any balance counts as enough. OpenBox deducts
 * the cost from saved data and then raises that same event. The event's handler lowers the cached
 * count and redraws the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIWeaponBox : Poster, EventListener
{
	// -----------------------------------------
	// Fields
	// ----------------------------------------
	public Text illumiComponent;

	public Image poster;
	public Animator animator;

	/// <summary>
	/// Box cost read from configuration in Init.
	/// </summary>
	private int maxIllumi;
	/// <summary>
	/// Cached balance; both refresh paths keep it at 0 or above.
	/// </summary>
	private int currentIllumi;

	/// <summary>
	/// Poster sprite captured in Init and restored whenever the balance drops below the cost and
	/// the animator is switched off.
	/// </summary>
	private Sprite InitialImage;

	// -----------------------------------------
	// Methods
	// ----------------------------------------
	private void OnEnable()
	{
		UpdatePosterIllumiDisplay();
	}

	public override void Init(MainMenuManager mainMenuManager)
	{
		base.Init(mainMenuManager);
		InitialImage = poster.sprite;
		Eve.Listen<E_PlayerCollectedIllumi>(IllumiCollected, this);
		maxIllumi = mainMenuManager.GameManager.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost;
	}

	public void UpdatePosterIllumiDisplay(BaseEvent e = null)
	{
		// Reread from saved game data rather than trusting the cached value; a negative balance
		// displays as 0.
		currentIllumi = mainMenuManager.GameManager.gameLoader.GameData.currentIllumi;

		if ( currentIllumi < 0 )
		{
			currentIllumi = 0;
		}
		UpdateIllumiScreen();
	}

	public void OpenBox()
	{
		// Example: with a cost of 500 and a balance of 620 the box opens and the label then reads
		// 120/500; with 480 the locked popup shows instead.
		if (currentIllumi >= maxIllumi)
		{
			EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_SPEND, AdLabels.IS.SOFT_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>() {
				{"currency", maxIllumi.ToString()},
			});

			EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_RECEIVED, AdLabels.IS.DEFAULT, AdValues.IS.UNIT, (Dictionary<string, object>)null);

			// The first-box analytics event fires once; clearing the flag in game data makes later
			// openings skip it.
			if ( mainMenuManager.GameManager.gameLoader.GameData.firstTimeWeaponBox )
			{
				EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_FIRST_RECEIVED, AdLabels.IS.LAST_ROUND, AdValues.IS.DEFAULT, (Dictionary<string, object>)null);
				mainMenuManager.GameManager.gameLoader.GameData.firstTimeWeaponBox = false;
			}

			// Deducts from saved data, then raises the event so IllumiCollected subtracts the same
			// amount from the cached count; both use the configured cost rather than maxIllumi.
			mainMenuManager.GameManager.gameLoader.IllumiDeduct(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost);
			Eve.TriggerEvent(new E_PlayerCollectedIllumi(mainMenuManager.GameManager.amazonManager.configHandler.Configuration.weapon_pack_currency_purchase_cost));

			// The online save is skipped when no user handler exists.
			if (mainMenuManager.GameManager.amazonManager.userHandler != null)
			{
				mainMenuManager.GameManager.amazonManager.userHandler.SaveUserDataOnline();
			}

			mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);

			mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPON_BOX, TransitionID.WEAPON_BOX);
		}
		else
		{
			EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_LOCKED, (Dictionary<string, object>)null);
			mainMenuManager.GameManager.views.popUpManager.LoadPopUp("Weapon Box Popup", string.Empty, string.Empty, null, null);
		}
	}

	private void UpdateIllumiScreen()
	{
		illumiComponent.text = currentIllumi + "/" + maxIllumi;
		// At or above the cost the animator runs; below it the animator stops and the original
		// sprite is put back.
		if (currentIllumi >= maxIllumi)
		{
			animator.enabled = true;
		}
		else
		{
			poster.sprite = InitialImage;
			animator.enabled = false;
		}
	}

	private void IllumiCollected(BaseEvent bEvent)
	{
		E_PlayerCollectedIllumi param = bEvent as E_PlayerCollectedIllumi;


		// Subtracts the event's amount, so this handler treats the event as spending; the result
		// is clamped at 0.
		currentIllumi -= param.IllumiAmount;

		if ( currentIllumi < 0 )
		{
			currentIllumi = 0;
		}
		UpdateIllumiScreen();
	}
}
