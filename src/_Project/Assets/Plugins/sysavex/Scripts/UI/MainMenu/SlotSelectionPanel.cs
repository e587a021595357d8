/*
 * Pre-fight loadout panel: shows three weapon slots and a beast card for the chosen level, lets
 * the player randomize or change them, and starts the level. Open expects the level's LevelData as
 * its first parameter and keeps it for navigation and scene loading. Init must run once before
 * Open, since it wires the slots, locks and beast card and copies the animator array used by the
 * entry and exit animations.
 */
using TMPro;
using UnityEngine;

public class SlotSelectionPanel:MainMenuPanel,IHaveSimpleAnimation
{
	public WeaponEquipSlot[] weaponSlots;
	public SimpleObjectAnimator[] AnimationObjects;
	public RandomizeCards randomizeCardHandler;
	public WeaponMetallicSlotUnlock slotLock;
	public BeastMetallicSlotUnlock beastsLock;
	public TextMeshProUGUI title;
	public UIBeastEquip beastCard;
	private bool animationExited;
	private WeaponInventory inventory;
	private LevelData leveldata;

	public SimpleObjectAnimator[] animationObjects { get; set; }


	public override void Init(MainMenuManager mainMenuManager)
	{
		base.Init(mainMenuManager);
		randomizeCardHandler.Init(mainMenuManager.GameManager);
		inventory = mainMenuManager.GameManager.inventory;
		slotLock.Init(mainMenuManager);
		beastsLock.Init(mainMenuManager);
		// Exactly three slots are wired, with indexes 0 to 2, so weaponSlots needs at least three
		// entries.
		for (int i = 0; i < 3; i++)
		{
			weaponSlots[i].Init(this, mainMenuManager, i);
		}
		beastCard.Init(this, mainMenuManager.GameManager);
		animationObjects = AnimationObjects;
		// Clears the temporary unlock of the extra slot, which LoadWeapons checks alongside the
		// permanent unlock.
		inventory.slotIsTemporaryUnlocked = false;
	}

	public override void Open(object[] param)
	{
		base.Open(param);
		// A non-LevelData first parameter leaves leveldata null, which BackButton and DoStartFight
		// dereference.
		leveldata = param[0] as LevelData;
		beastsLock.Open();
		slotLock.Open();
		beastCard.Open();
		LoadWeapons();
		PlayEntryAnimation();
	}

	public void BackButton()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.NONE, leveldata.LevelName);
	}

	public void OpenWeaponSelectionPanel(int slotIndex)
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPONS_SELECTION, TransitionID.WEAPON_SELECTION, slotIndex, leveldata);
	}

	public void OpenBeastPanel()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.BEASTS_SELECTION, TransitionID.BEASTS, leveldata);
	}
		
	public override void OnTransitionComplete()
	{
		slotLock.OnTransitionComplete();
		beastsLock.OnTransitionComplete();
	}

	public void RandomizeWeapons()
	{
		randomizeCardHandler.RandomizeWeapons((randomWeapons) =>
		{
			// Only inventory.AvailableSlots slots are filled, each card and inventory entry taken
			// from the same index of the random list.
			for (int i = 0; i < inventory.AvailableSlots; i++)
			{
				weaponSlots[i].SetCard(randomWeapons[i]);
				inventory.EquipWeapon(randomWeapons[i], i);
			}
		});
	}

	public void StartFight()
	{
		// Returns without starting when energy can't be spent.
		if (!EnergySystemManager.SpendOrWarn(true))
			return;

		if (mainMenuManager.GameManager.adsManager.IsZoneAvailable(AdsConfig.zones.WEAPON_SELECT_FIGHT))
		{
			// With the ad zone available, a connection shows the ad and starts the fight after it;
			// no connection starts the fight at once.
			InternetCheck.CheckForInternet(() =>
			{
				mainMenuManager.GameManager.adsManager.ShowAD(AdsConfig.zones.WEAPON_SELECT_FIGHT).DoAfter(DoStartFight);
			},
			() =>
			{
				DoStartFight();
			});
		}
		else
		{
			DoStartFight();
		}
	}
		
	private void DoStartFight()
	{
		HCSystem.Hide();
		// Analytics are logged before the scene load begins.
		AnalyticsHelper.LogWeaponEquipAnalyticsEvents(mainMenuManager.GameManager.inventory.Weapons, leveldata.sceneName);
		LoadingManager.LoadScene(leveldata.sceneName);
	}

	private void LoadWeapons()
	{
		// Slots 0 and 1 show the equipped weapon or are cleared; slot 2 shows its weapon only when
		// unlocked for good or temporarily, and when locked its weapon is also removed from the
		// inventory. An unlocked but empty slot 2 keeps whatever card it had.
		for (int i = 0; i < inventory.Weapons.Count; i++)
		{
			if (i != 2)      //index 2 is the additional slot.
			{
				if (!string.IsNullOrEmpty(inventory.Weapons[i]))
				{
					weaponSlots[i].SetCard(inventory.Weapons[i]);
				}
				else
				{
					weaponSlots[i].UnEquipWeapon();
				}
			}
			else if (inventory.SlotIsUnlocked || inventory.slotIsTemporaryUnlocked)
			{
				if (!string.IsNullOrEmpty(inventory.Weapons[i]))
				{
					weaponSlots[i].SetCard(inventory.Weapons[i]);
				}
			}
			else
			{
				inventory.UnEquipWeapon(2);
				weaponSlots[i].UnEquipWeapon();
			}
		}
	}

	public void OnEquipSlotButtonPressed()
	{
		PlayExitAnimation();
	}

	public void OnEntryAnimationComplete(GameObject objectRef)
	{
	}

	public void OnExitAnimationComplete(GameObject objectRef)
	{
		// Each animator reports its own completion; the flag lets only the first one after
		// PlayExitAnimation open the weapon selection panel, passing this panel's original
		// parameters.
		if (!animationExited)
		{
			mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.WEAPONS_SELECTION, TransitionID.NONE, parameter);
		}
		animationExited = true;
	}

	public void PlayEntryAnimation()
	{
		foreach (var animationObject in animationObjects)
		{
			animationObject.PlayEntryAnimation(0.25f);
		}
	}

	public void PlayExitAnimation()
	{
		foreach (var animationObject in animationObjects)
		{
			animationObject.PlayExitAnimation(0.0f);
		}
		// Cleared after starting the exit animations so the next completion callback navigates.
		animationExited = false;
	}
}
