/*
 * Lighter panel base: Init keeps the manager and hides the object, Open logs the screen name and
 * shows it while ignoring its arguments, and Close hides it.
 */
using UnityEngine;

public class MainMenuSubPanel:MonoBehaviour
{
	public bool logScreen;
	protected MainMenuManager mainMenuManager;

	public virtual void Init(MainMenuManager mainMenuManager)
	{
		this.mainMenuManager = mainMenuManager;
		gameObject.SetActive(false);
	}

	public virtual void Open(params object[] arguments)
	{
		AnalyticsHelper.LogUIScreen(transform.name);
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
