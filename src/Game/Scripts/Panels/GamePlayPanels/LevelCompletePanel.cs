/*
 * End-of-level panel that initialises and shows HCSystem when it opens. NextPanel goes to the
 * Missions Panel while missions are unclaimed, and otherwise straight to the LeaderBoard Panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletePanel : GameplayPanel
{
	#region INITIALIZATION

	public override void Open (string panelName, params object[] parameters)
	{
		base.Open (panelName, parameters);
        HCSystem.Init();
        HCSystem.Show();
    }
    #endregion

    #region NAVIGATION

    public void NextPanel()
    {
        if (gameManager.missionsLoader.HasUnclaimedMissions)
            gameManager.views.panelManager.LoadPanel("Missions Panel");
        else
            gameManager.views.panelManager.LoadPanel("LeaderBoard Panel");
    }

    #endregion
}
