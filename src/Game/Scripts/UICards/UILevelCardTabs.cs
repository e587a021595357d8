using UnityEngine;
using UnityEngine.UI;

public class UILevelCardTabs : MonoBehaviour {

	public Button challengeButton;
	public Button scoreButton;

	public RectTransform challengeTab;
	public RectTransform scoreTab;

	/// <summary>
	/// The button of the visible tab is disabled, so only the other tab can be selected.
	/// </summary>
	public void ShowChallengeTab()
	{
		challengeTab.transform.SetAsLastSibling(); // This will move the card to the front
		challengeButton.interactable = false;
		scoreButton.interactable = true;
	}

	/// <summary>
	/// This mirrors ShowChallengeTab, with the roles of the buttons swapped.
	/// </summary>
	public void ShowScoreTab()
	{
		scoreTab.transform.SetAsLastSibling(); // This will move the card to the front
		scoreButton.interactable = false;
		challengeButton.interactable = true;
	}
}
