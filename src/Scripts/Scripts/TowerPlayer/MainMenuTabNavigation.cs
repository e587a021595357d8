/*
 * Maps the menu's tab panels and tab buttons by TabID and switches between them. Init must run
 * first, because it fills both dictionaries from child components, including inactive ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuTabNavigation : MonoBehaviour
{
	private Dictionary<TabID, Tab> tabs;
    private Dictionary<TabID, TabButton> tabButtons;

    private TabID currentTab = TabID.FIGHT;

    public enum TabID
    {
        GEMS,
        WEAPONS,
        FIGHT,
        CHALLENGES
    }

	public void Init(MainMenuManager mainMenuManager)
	{
		Tab[] tabs = GetComponentsInChildren<Tab>(true);
		this.tabs = new Dictionary<TabID, Tab>();
		
		foreach (var item in tabs) {
			item.Init(mainMenuManager);
			// Dictionary.Add throws if two tabs share an ID.
			this.tabs.Add(item.ID, item);
		}

        TabButton[] tabButtons = GetComponentsInChildren<TabButton>(true);
        this.tabButtons = new Dictionary<TabID, TabButton>();

        foreach (var item in tabButtons)
        {
            this.tabButtons.Add(item.ID, item);
        }
	}

    public void OpenTab(TabID id)
    {
        // Closing is skipped when the tab being opened is already current, so Open and ActivateTab
        // simply run again on it.
        if (currentTab != id && tabs.ContainsKey(currentTab))
        {
            tabs[currentTab].Close();
            tabButtons[currentTab].ResetTab();
        }
        currentTab = id;
        tabs[id].Open();
        tabButtons[id].ActivateTab();
    }

}
