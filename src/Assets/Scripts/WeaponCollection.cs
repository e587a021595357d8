/*
 * Builds the paged weapon collection. It instantiates enough page prefabs for the weapon list at
 * eight slots each and fills them with slot prefabs. It also records the page and slot of
 * desiredWeaponName for listeners of OnSetupComplete. Setup runs on Open, or, when isAsync is set,
 * only once desiredWeaponName becomes non-null. While open it shows the filter bar and rebuilds
 * the pages on each filter; Close hides the bar, unsubscribes and destroys every page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Page index and slot instance of one weapon in the grid.
/// </summary>
public struct WeaponCollectionPosition
{
	public int page;
	public UIWeaponCollectionSlot slot;

	public WeaponCollectionPosition (int _page, UIWeaponCollectionSlot _slot)
	{
		this.page = _page;
		this.slot = _slot;
	}
}

public class WeaponCollection : MainMenuPanel
{
	// ------------------------------------
	// Constants
	// -----------------------------------
	const int pageCount = 8;

	// ------------------------------------
	// Fields
	// -----------------------------------
	public UIWeaponCollectionSlot slotPrefab;
	public UIPageHandler pagePrefab;
	public Transform maskParent;
	public PageAnimator pageAnimator;
	/// <summary>
	/// In async mode, setup waits until this is non-null; a weapon id equal to it fills
	/// desiredWeaponCollectionPositionData.
	/// </summary>
	public string desiredWeaponName;
	/// <summary>
	/// Invoked at the end of DoSetup after all slots exist, so listeners can read the recorded
	/// position.
	/// </summary>
	public Action OnSetupComplete;
	/// <summary>
	/// Keeps its previous value when no weapon matches desiredWeaponName.
	/// </summary>
	public WeaponCollectionPosition desiredWeaponCollectionPositionData;
	public bool isAsync;

	// ------------------------------------
	// Private Fields
	// ----------------------------------
	int pageCounter = 0;
	List<UIPageHandler> pages = new List<UIPageHandler>();

	// -----------------------------------
	// Methods
	// -----------------------------------
	public override void Init(MainMenuManager mainMenuManager)
	{
		base.Init(mainMenuManager);
		// In async mode the children stay as they are until FetchSetupData activates them.
		if ( !isAsync )
		{
			SetChildrenActive(true);
		}
		pageAnimator.Init();
	}

	public override void Open(object[] param)
	{
		base.Open(param);
		if ( !isAsync )
		{
			DoSetup();
		}
		else
		{
			StartCoroutine(FetchSetupData());
		}
	}

	public override void Close()
	{
		base.Close();

		MonoSingleton<MainMenuManager>.Instance.WeaponFilter.ActivateFilterBar(false);
		// Pairs with the subscription made in DoSetup, so each Open/Close adds and removes one
		// handler.
		UIFilterButton.Event_FilterApplied -= WeaponSelection_Event_FilterApplied;

		Clear();
	}

	public void BackButton()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
	}

	// ------------------------------------
	// Methods
	// -----------------------------------
	void DoSetup()
	{
		List<string> allWeapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetAllWeapons();
		// Pages must exist before SpawnWeapons indexes into them.
		SpawnPages(allWeapons.Count);
		SpawnWeapons(allWeapons);

		MonoSingleton<MainMenuManager>.Instance.WeaponFilter.ActivateFilterBar(true);
		UIFilterButton.Event_FilterApplied += WeaponSelection_Event_FilterApplied;

		if ( OnSetupComplete != null )
		{
			OnSetupComplete.Invoke();
		}
	}

	void SpawnWeapons(List<string> weapons)
	{
		if (weapons != null && weapons.Count > 0)
		{
			for (int i = 0; i < weapons.Count; ++i)
			{
				// Advances every eight slots. Example: with 20 weapons, indices 0–7 go on page 0,
				// 8–15 on page 1 and 16–19 on page 2.
				if (i > 0 && i % pageCount == 0)
				{
					pageCounter++;
				}

				UIWeaponCollectionSlot slot = Instantiate(slotPrefab);
				slot.name = weapons[i] + "Slot";
				// Slots are parented to a page, so destroying the pages in Clear removes the slots
				// with them.
				slot.transform.SetParent(pages[pageCounter].transform);
				slot.transform.localScale = Vector3.one;
				slot.Init(weapons[i], true);

				if ( weapons[i] == desiredWeaponName )
				{
					desiredWeaponCollectionPositionData = new WeaponCollectionPosition(pageCounter, slot);
				}
			}
		}
	}

	void SpawnPages(int count)
	{
		// Example: 20 weapons gives ceil(2.5) = 3 pages; 0 weapons gives none.
		int pageCountCalc = Mathf.CeilToInt(count / (float)pageCount);

		for (int i = 0; i < pageCountCalc; ++i)
		{
			UIPageHandler page = Instantiate(pagePrefab);
			page.transform.SetParent(maskParent, false);
			page.transform.localScale = Vector3.one;
			page.name = "Page " + (i + 1);
			pages.Add(page);
		}

		// Called on every spawn, including rebuilds after a filter.
		pageAnimator.IncreaseWidth(pageCountCalc);
	}

	void Clear()
	{
		for (int i = 0; i < pages.Count; ++i)
		{
			Destroy(pages[i].gameObject);
		}
		// The list is emptied right away, so pages built next start again from index 0.
		pages.Clear();
		pageCounter = 0;
	}

	void WeaponSelection_Event_FilterApplied(UIWeaponFilter.Filters filter)
	{
		// Existing pages are removed before the filtered list is laid out from page 0.
		Clear();

		List<string> weapons = new List<string>();

		switch (filter)
		{
			case UIWeaponFilter.Filters.COMMON:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.COMMON);
				break;
			case UIWeaponFilter.Filters.RARE:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.RARE);
				break;
			case UIWeaponFilter.Filters.LEGENDARY:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponRarety(Rarety.LEGENDARY);
				break;
			case UIWeaponFilter.Filters.FISTS:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponType(WeaponType.FIST);
				break;
			case UIWeaponFilter.Filters.MEDIUM:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponType(WeaponType.MEDIUM);
				break;
			case UIWeaponFilter.Filters.SHORT:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponType(WeaponType.SHORT);
				break;
			case UIWeaponFilter.Filters.LONG:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponType(WeaponType.LONG);
				break;
			case UIWeaponFilter.Filters.THROW:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponsBasedOnWeaponType(WeaponType.THROWABLE);
				break;
			// The favourite filter shows all weapons; a filter value outside these cases leaves
			// the list empty, so no pages are built.
			case UIWeaponFilter.Filters.FAVOURITE:
				weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetAllWeapons();
				break;
		}

		SpawnPages(weapons.Count);
		SpawnWeapons(weapons);
	}

	private void SetChildrenActive(bool isActive)
	{
		// Iterates direct children only.
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(isActive);
		}
	}

	IEnumerator FetchSetupData()
	{
		// WaitUntil checks the predicate every frame until it returns true.
		yield return new WaitUntil
		(
			delegate()
			{
				return desiredWeaponName != null;
			}
		);
		SetChildrenActive(true);
		DoSetup();
	}
}
