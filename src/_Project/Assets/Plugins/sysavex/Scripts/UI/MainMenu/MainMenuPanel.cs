/*
 * Base for main-menu panels: Init keeps the manager and hides the panel, Open saves its
 * parameters, logs the screen name and shows it, and Close hides it; subclasses extend these
 * hooks.
 */
using UnityEngine;

public class MainMenuPanel:MonoBehaviour
{
	public MainMenuPanelID ID ;
	public bool logScreen;
	protected MainMenuManager mainMenuManager;
	protected object[] parameter;

	public virtual void Init(MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;
		gameObject.SetActive(false);
	}
		
	public virtual void Open(object[] parameter)
	{
		this.parameter = parameter;
		AnalyticsHelper.LogUIScreen(transform.name);
		gameObject.SetActive(true);
	}
		
	public virtual void OnTransitionComplete()
	{
	}
		
	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
}
