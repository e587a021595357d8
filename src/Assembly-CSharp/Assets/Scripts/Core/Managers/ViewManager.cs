using UnityEngine;

public class ViewManager : MonoBehaviour {
	public PanelManager panelManager;
	public PopUpManager popUpManager;

	private GameManager gameManager;

	public void Init(GameManager gameManager)
	{
		this.gameManager = gameManager;
		panelManager.Init(gameManager);
		popUpManager.Init(gameManager);
	}

	public void ShowRateUsPopUp()
	{
		
		if(!gameManager.gameLoader.GameData.hasShowRateUs && 
		   gameManager.amazonManager.configHandler
		           .Configuration.rate_us_round != null &&
		   gameManager.amazonManager.configHandler
		           .Configuration.rate_us_round.Length > 0 )
		{
			#pragma warning disable
			foreach(var round in gameManager.amazonManager.configHandler
			        .Configuration.rate_us_round)
			#pragma warning restore
			{
				if(LoadingManager.ActiveScene.Contains(round.ToString()))
				{
					popUpManager.LoadPopUp("Rate us Popup",string.Empty,string.Empty);
					gameManager.gameLoader.UpdateGameDataHasShowedRate();
				} 
			}
		}
	}
}
