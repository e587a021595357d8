using UnityEngine;

public class MissionsMainMenuPanel : MainMenuPanel {

	public UIMissions uiMissions;

	public override void Init (MainMenuManager mainmenuManager)
	{
		base.Init (mainmenuManager);
		uiMissions.Init(mainmenuManager.GameManager);
	}
	public override void Open (object[] parameter)
	{
		base.Open (parameter);

		uiMissions.Open();
	}

	public void BackButton()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE);
	}
}
