/*
 * Menu panel that shows either the per-level leaderboard tabs or the all-star tab, depending on
 * what Open receives. Both tabs are closed on every Open and Close, so at most one is visible.
 * HCSystem is hidden while the panel is open and shown again on Close. BackButton goes back to
 * round selection for the stored level, or to no panel when there is no level.
 */
using BrilaVik;

using UnityEngine;


public class LeaderboardMainMenuPanel : MainMenuPanel
{

	public LeaderboardTabs leaderboardTabs;
	public AllStartLeadeboardTab allStarTab;

	private LevelData level;


	public override void Init(MainMenuManager mainMenuManager)
	{
		base.Init(mainMenuManager);
		leaderboardTabs.Init(mainMenuManager.GameManager);
		allStarTab.Init(mainMenuManager.GameManager);
	}

	/// <summary>
	/// A null or empty array opens the all-star tab. A non-empty array whose first item is not a
	/// LevelData sets level to null and opens neither tab.
	/// </summary>
	public override void Open(object[] parameter)
	{
		base.Open(parameter);

		leaderboardTabs.Close();
		allStarTab.Close();
		if (parameter != null && parameter.Length > 0)
		{
			level = parameter[0] as LevelData;
			if (level != null)
				leaderboardTabs.Open(level);
		}
		else
		{
			level = null;
			allStarTab.Open();
		}

		HCSystem.Hide();
	}

	public override void Close()
	{
		base.Close();
		HCSystem.Show();
		leaderboardTabs.Close();
		allStarTab.Close();
	}

	/// <summary>
	/// The level name must match one of these four literals exactly, or the button does nothing.
	/// Each case passes the name on so round selection opens on that level.
	/// </summary>
	public void BackButton()
    {
		if (level != null)
		{
			switch (level.LevelName)
			{
				case "LABS": mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.LABS, new object[] { level.LevelName });
					break;

			    case "SEWERS": mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.SEWERS, new object[] { level.LevelName });
					break;

			    case "GAMES CONVENTION": mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.GAME_CONVENTION, new object[] { level.LevelName });
					break;

			    case "ILLUMINATI TOWER": mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.ROUND_SELECTION, TransitionID.ILLUMINATI_TOWER, new object[] { level.LevelName });
					break;
					
			}
		}
		else
		{
			mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE, new object[0]);
		}
    }
}
