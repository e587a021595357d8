/*
 * Lists the rounds of one level. Open takes the level name as its first parameter, sets the
 * matching character art and logs the screen. It then spawns one UIRoundCard per LevelData with
 * that LevelName, and Close destroys them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIRoundSelection : MainMenuPanel
{
	public UIRoundCard roundPrefab;
	public Transform panel;
	public Image character;
	public Sprite[] characterSprites;

	private List<UIRoundCard> spawnedCards;

	public override void Open(params object[] parameter)
	{
		base.Open(parameter);
		// parameter[0] must be the level name, and at least one round must match, since rounds[0]
		// is read.
		string roundName = parameter[0] as string;
		SetCharacter(roundName);
		List<LevelData> rounds = mainMenuManager.GameManager.levelLoader.LevelList.FindAll(item => item.LevelName == roundName);
		EventBuilder.Build(
					 AnalyticsHelper.GetRoundSelectScreen(rounds[0].sceneName));

		SpawnRoundCards(rounds);
	}

	public override void Close()
	{
		base.Close();
		DestroyCards();
	}

	public void BackButton()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
	}

	/// <summary>
	/// Names map to characterSprites indexes 0 to 3; an unknown name keeps the current sprite.
	/// </summary>
	void SetCharacter(string parameter)
	{
		switch (parameter)
		{
			case "LABS":
				character.sprite = characterSprites[0];
				break;
			case "SEWERS":
				character.sprite = characterSprites[1];
				break;
			case "GAMES CONVENTION":
				character.sprite = characterSprites[2];
				break;
			case "ILLUMINATI TOWER":
				character.sprite = characterSprites[3];
				break;
		}
	}

	void SpawnRoundCards(List<LevelData> rounds)
	{
		spawnedCards = new List<UIRoundCard>();
		foreach (var round in rounds)
		{
			var obj = Instantiate(roundPrefab);
			obj.transform.SetParent(panel);
			// SetParent keeps the world transform, so scale is reset to one after parenting.
			obj.transform.localScale = Vector3.one;
			obj.Init(mainMenuManager, round);
			spawnedCards.Add(obj);
		}
	}

	void DestroyCards()
	{
		if (spawnedCards != null)
		{
			if (spawnedCards.Count > 0)
			{
				for (int i = 0; i < spawnedCards.Count; i++)
				{
					Destroy(spawnedCards[i].gameObject);
				}
				spawnedCards.Clear();
			}

		}

	}

}
