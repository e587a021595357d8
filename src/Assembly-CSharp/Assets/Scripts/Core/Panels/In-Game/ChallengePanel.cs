using UnityEngine;
using UnityEngine.UI;

public class ChallengePanel : GameplayPanel {
	public Image challengeImage;
	public Text challengeDescription;
	public Text challengeName;
	public Text challengeReward;
	
	public override void Open (string panelName, params object[] parameters)
	{
		base.Open (panelName, parameters);
		var challengeData = gameManager.challengesLoader.GetCardChallengeInfo(ChallengeCard.SelectedChalengeID);

		if( challengeData != null )
		{
			challengeName.text = challengeData.title;
			challengeDescription.text = challengeData.description;
			challengeReward.text = challengeData.reward.ToString();
			challengeImage.sprite = challengeData.image;
		}
	}

	public void StartChallenge()
	{
		Eve.TriggerEvent( new E_RoundState( RoundState.GAME_STARTED ) );
		gameManager.views.panelManager.ClosePanel();

	}

	public void BackButton()
	{
		Close();
		LoadingManager.LoadScene("Main Menu");
	}
	
}
