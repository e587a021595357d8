/*
 * Keeps alive at most one panel that it loaded. LoadPanel closes the current panel, loads the
 * named prefab from Resources, instantiates and initialises it, then raises OnPanelOpen, opens it
 * and records it as current. ClosePanel raises OnPanelClose before destroying the panel. Init must
 * run first so that panels receive the GameManager.
 */
using UnityEngine;

public class PanelManager : MonoSingleton<PanelManager>
{
	const string panelsPath = "Prefabs/UI/Panels/"; //RESOURCES PATH

	public delegate void PanelDelegate(string panel, object[] parameters);
	public event PanelDelegate OnPanelOpen;
	public event PanelDelegate OnPanelClose;

	public bool isPanelOn{get; private set;} 
    public string CurrentPanel { get; private set; }

    private GameplayPanel lastPanel;
	private GameManager gameManager;

	public void Init(GameManager gameManager){
		this.gameManager = gameManager;
	}

	public void LoadPanel(string selectedPanel, params object[] parameters)
	{
		ClosePanel();

		// If no prefab is found, the ClosePanel call above has already left no panel open.
		GameplayPanel panel =  LoadPanelFromResources(selectedPanel);

		if(panel != null)
		{
			if(OnPanelOpen != null)
				OnPanelOpen(selectedPanel, parameters);
			
			isPanelOn = true;
			panel.Open(selectedPanel, parameters);
			lastPanel = panel;
            CurrentPanel = selectedPanel;
        }
	}

	public void ClosePanel()
	{
		if(lastPanel != null)
		{
			if(OnPanelClose != null)
				OnPanelClose(lastPanel.PanelName, lastPanel.Parameters);
			
			Destroy(lastPanel.gameObject);
			lastPanel = null;
		}

        CurrentPanel = null;
        isPanelOn = false;
	}

	GameplayPanel LoadPanelFromResources(string selectedPanel)
	{
		// For example, "Pause Panel" loads Prefabs/UI/Panels/Pause Panel.
		GameplayPanel panelAsset = Resources.Load<GameplayPanel>(panelsPath+selectedPanel);
		GameplayPanel panel = null;
		if(panelAsset != null)
		{
			panel = Instantiate(panelAsset);
			panel.Init(gameManager, this);
        }
		else
			Debug.Log("Panel Not Found");

		return panel;
	}
}
