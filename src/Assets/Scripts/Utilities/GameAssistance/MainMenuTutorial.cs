/*
 * Runs the main-menu tutorial by chaining dialogs, overlay phases and backgrounds. Init must run
 * first, because OnDisable uses the manager it stores. If part 1 has not been shown, Init shows
 * the street background, and after one second StartChat swaps to the chat background and starts
 * TUTORIAL_DIALOGUE_5. When each dialog ends, UIDialogs_Event_DialogWithIdCompleted moves the
 * overlay to its next phase. Panel-open, panel-close and popup-close handlers move between phases
 * when the player reaches the named screens or closes the named popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuTutorial : MonoBehaviour
{
	/// <summary>
	/// Init hides both backgrounds. The street background shows only during StartChat's delay. The
	/// chat background shows while dialogs 5 and 6 play.
	/// </summary>
	public GameObject chatBackground, streetBackground;
	public TutorialOverlayBehavior overlayBehavior;

	/// <summary>
	/// Screen names passed to AnalyticsHelper.LogTutorialScreen. In this class only step3, step4
	/// and step5 are logged.
	/// </summary>
	public const string step0 = "00_title_screen_tut";
	public const string step1 = "01_gp_tut";
	public const string step2 = "02_round1_tut";
	public const string step3 = "03_part2_checkpoint_tut";
	public const string step4 = "04_dialogue_tut";
	public const string step5 = "05_fight_tab_tut";
	public const string step6 = "06_weapons_tab_tut";
	public const string step7 = "07_weapon_box_open_tut";
	public const string step8 = "08_weapons_tab_tut";
	public const string step9 = "09_weapons_shop_tut";
	public const string step10 = "10_dialogue_tut";
	public const string step11 = "11_part3_checkpoint_tut";
	public const string step12 = "12_round_select_tut";
	public const string step13 = "13_weapon_select_tut";
	public const string step14 = "14_weapon_equip_tut";
	public const string step15 = "15_weapon_select_tut";
	public const string step16 = "16_round2_tut";
	public const string step17 = "17_complete_tut";

	/// <summary>
	/// Assigned in Init. OnDisable reads it without a null check.
	/// </summary>
	MainMenuManager mainMenuManager;

	/// <summary>
	/// Removing a delegate that was never added does nothing in C#, so the two panel handlers can
	/// be removed here even when part 2 had already been shown and they were never added.
	/// </summary>
	void OnDisable()
	{
		UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
		mainMenuManager.PanelNagivation.OnPanelOpen -= MainMenuPanelNavigation_Instance_OnPanelOpen;
		PopUp.Event_PopUpClosedWithId -= InfoPopup_Event_InfoPopupClosed;
		mainMenuManager.GameManager.views.panelManager.OnPanelClose -= MainMenuManager_GameManager_views_panelManager_OnPanelClose;
	}

	public void Init(MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;

		overlayBehavior.Init(mainMenuManager);

		chatBackground.SetActive(false);
		streetBackground.SetActive(false);

		//Start tutorial if not seen yet
		if(!mainMenuManager.GameManager.tutorialLoader.TutorialData.hasShowedMainMenuTutorialPart1)
		{
			//If for some reason player switch tutorial version and lose HC, restore them.
			if(mainMenuManager.GameManager.gameLoader.GameData.currentHardCurrency == 0)
			{
				// Only an exact zero balance is raised, and only to the cost HCSystem gives for
				// COMMON rarity. Any other balance is left as it is.
				mainMenuManager.GameManager.gameLoader.GameData.currentHardCurrency = HCSystem.HCCostFromRarity(Rarety.COMMON);
			}
			streetBackground.SetActive(true);

			// StartChat waits 1 second before it hides the street background and starts dialog 5.
			StartCoroutine(StartChat(1));
		}

		if(!mainMenuManager.GameManager.tutorialLoader.TutorialData.hasShowedMainMenuTutorialPart2)
		{
			// Logged on every Init in which part 2 is still unseen, not only the first time.
			AnalyticsHelper.LogTutorialScreen(step3);

			mainMenuManager.PanelNagivation.OnPanelOpen += MainMenuPanelNavigation_Instance_OnPanelOpen;
			mainMenuManager.GameManager.views.panelManager.OnPanelClose += MainMenuManager_GameManager_views_panelManager_OnPanelClose;
		}

		// Unlike the panel handlers, these two subscriptions are made on every Init.
		UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
		PopUp.Event_PopUpClosedWithId += InfoPopup_Event_InfoPopupClosed;
	}

	public void ActivateChatBackground()
	{
		chatBackground.SetActive(true);
	}

	/// <summary>
	/// Start the tutorial dialog after a passed seconds.
	/// </summary>
	/// <param name="delay">Delay.</param>
	IEnumerator StartChat(float delay)
	{
		yield return new WaitForSeconds(delay);

		streetBackground.SetActive(false);
		AnalyticsHelper.LogTutorialScreen(step4);
		chatBackground.SetActive(true);
		// When this dialog completes, UIDialogs_Event_DialogWithIdCompleted selects the
		// WEAPONS_TAB phase and hides the chat background.
		PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_5");
	}

	void InfoPopup_Event_InfoPopupClosed(string id)
	{
		switch(id)
		{
		// Popups with any other id are ignored.
		case "Tutorial Third Slot Popup": overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.START_FIGHT); break;
		}
	}

	void MainMenuManager_GameManager_views_panelManager_OnPanelClose(string panel, object[] parameters)
	{
		switch(panel)
		{
			case "Weapon Collection Stamp Panel":
			// The first parameter is read as the name of the stamped weapon.
			string weaponName = (string)parameters[0];

			//Choose a dialog after endGame in tutorial
			if(weaponName == "BAGUETTE")
			{
				// When this dialog completes, the overlay moves to WEAPON_SHOP.
				PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_8");
				mainMenuManager.GameManager.tutorialLoader.HasGivenFreeWeaponBox();
				mainMenuManager.NotificationManager.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
			}
			else
			{
				// The chat background is turned on again because dialog 5's completion hid it.
				// Dialog 6's completion hides it once more.
				ActivateChatBackground();
				PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_6");
			}
			break;
		}
	}

	void MainMenuPanelNavigation_Instance_OnPanelOpen(MainMenuPanelID id, object[] parameter)
	{
		switch(id)
		{
			case MainMenuPanelID.ROUND_SELECTION:
			{
				// The as cast gives null for a value that is not a string, and null never equals
				// "LABS".
				string data = parameter[0] as string;
				if(data == "LABS")
				{
					overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.ROUND_1);
				}
				break;
			}
		}
	}

	/// <summary>
	/// The sequence runs dialog 5 to WEAPONS_TAB, dialog 6 to LABS, and dialog 8 to WEAPON_SHOP.
	/// </summary>
	void UIDialogs_Event_DialogWithIdCompleted(string dialogId)
	{
		switch (dialogId)
		{
			case "TUTORIAL_DIALOGUE_5":
			AnalyticsHelper.LogTutorialScreen(step5);
			overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.WEAPONS_TAB);
			chatBackground.SetActive(false);
			break;

			case "TUTORIAL_DIALOGUE_6":
			overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.LABS);
			chatBackground.SetActive(false);
			break;

			case "TUTORIAL_DIALOGUE_8":
			overlayBehavior.SelectPhase(TutorialOverlayBehavior.OverlayID.WEAPON_SHOP);
			break;
		}
	}
}
