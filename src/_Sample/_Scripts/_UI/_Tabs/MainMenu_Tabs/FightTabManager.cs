/*
 * Main menu tab that initialises its leaderboard poster and every level entry with the menu
 * manager, and opens each level entry whenever the tab opens, after the base tab has opened.
 */
using UnityEngine;

public class FightTabManager : Tab
{ 
    public AllStarLeaderboardPoster leaderboardPoster;
    public UILevel[] levels;
    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
                leaderboardPoster.Init(mainMenuManager);
        foreach (UILevel level in levels)
        {
            level.Init(mainMenuManager);
        }
    }

    public override void Open()
    {
        base.Open();
        foreach (UILevel level in levels)
        {
            level.Open();
        }
    }
}
