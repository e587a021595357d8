using UnityEngine;
using System.Collections.Generic;

public class MainMenuPanelNavigation : MonoBehaviour {

	public MainMenuTransitionManager transitionManager;

	private Dictionary<MainMenuPanelID, MainMenuPanel> panels;

	public delegate void MainMenuPanelOpenDelegate(MainMenuPanelID id, object[] parameter);
	public delegate void MainMenuPanelCloseDelegate(MainMenuPanelID id);

	public event MainMenuPanelOpenDelegate OnPanelOpen;
	public event MainMenuPanelCloseDelegate OnPanelClose;

	private MainMenuPanelID currentPanelID = MainMenuPanelID.NONE;

	public void Init(MainMenuManager mainmenuManager)
	{
		transitionManager.Init(mainmenuManager.GameManager);
		CreatePanelsList(mainmenuManager);
	}

	public void OpenPanelWithID(MainMenuPanelID id, TransitionID transitionID = TransitionID.NONE, params object[] parameter )
	{
		if( transitionID == TransitionID.NONE )
			FindAndOpenPanel(id, parameter);
		else
		{
			transitionManager.OnTransitionComplete += TransitionManager_OnTransitionComplete;
			transitionManager.PlayTransition( id, parameter, transitionID, FindAndOpenPanel);
		}
	}

	public MainMenuPanel RetrievePanelWithID( MainMenuPanelID ID)
	{
		if( panels.ContainsKey(ID) )
		{
			return panels[ID];
		}
		return null;
	}

	private void ClosePanel( MainMenuPanelID ID)
	{
		panels[ID].Close();
		if( OnPanelClose != null )
			OnPanelClose(ID);
	}

	private void ActivatePanel(MainMenuPanelID ID, object[] parameter)
	{
		panels[ID].Open(parameter);
		currentPanelID = ID;
		if( OnPanelOpen != null )
			OnPanelOpen(ID, parameter);
	}

	private void CreatePanelsList(MainMenuManager mainmenuManager)
	{
		panels = new Dictionary<MainMenuPanelID, MainMenuPanel>();
		var panelsArray = GetComponentsInChildren<MainMenuPanel>(true);
		foreach( var panel in panelsArray )
		{
			panels.Add(panel.ID, panel);
			panel.Init(mainmenuManager);
		}
	} 
	
	private void FindAndOpenPanel(MainMenuPanelID ID, object[] parameter)
	{
		if( currentPanelID != MainMenuPanelID.NONE )
		{
			ClosePanel(currentPanelID);
		}
		
		if( ID != MainMenuPanelID.NONE )
			ActivatePanel(ID, parameter);
	}

	private void TransitionManager_OnTransitionComplete (MainMenuPanelID ID)
	{
		panels[ID].OnTransitionComplete();
		transitionManager.OnTransitionComplete -= TransitionManager_OnTransitionComplete;
	}
}
