/*
 * A popup that says what the player must finish to unlock content. Open treats Title as the level
 * name and Message as the round name. If the level has a previous level with a different name, the
 * text names that level's stage. Otherwise, it names the level plus the round just before
 * Message's round. Close plays the out animation, and PopUpManager closes the popup when that
 * animation ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToUnlockThisPopup : PopUp
{
	public Text information;
	public PopUpAnimation popUpAnimation;

	/// <summary>
	/// SetDescription appends to this field and stores the result back into it.
	/// </summary>
	private string description = "TO UNLOCK THIS FEATURE YOU MUST COMPLETE ";

	void Start ()
	{
		popUpAnimation.AnimationIn ();
	}

	public override void Open (string id, string Title, string Message = "", System.Action closeAction = null, System.Action yesAction = null)
	{
		base.Open (id, Title, Message, closeAction, yesAction);
		UpdateDescription (Title, Message);
	}

	public override void Close ()
	{
		popUpAnimation.AnimationOut (ClosePopUp);
		base.Close ();
	}

	void ClosePopUp ()
	{
		PopUpManager.Instance.ClosePopUp ();
	}

	void UpdateDescription (string levelName, string roundName)
	{
		information.text = SetDescription (levelName, roundName);
	}

	string SetDescription (string levelName, string roundName)
	{
		LevelData prevLevel = GetPreviousLevel (levelName);
		// For example, level 3 with level 2 before it gives "TO UNLOCK THIS FEATURE YOU MUST
		// COMPLETE " followed by level 2's name and " Stage"; the first level gets null and falls
		// to the round branch.
		if (prevLevel != null && prevLevel.LevelName != levelName) {
			description = description + prevLevel.LevelName + " Stage";

		} else {
			LevelData prevRoud = GetPreviousRound (roundName);
			description = description + levelName + " " + prevRoud.roundName;
		}

		return description;
	}

	LevelData GetPreviousRound (string roundName)
	{
		int index = GameManager.Instance.levelLoader.GetRoundIndex (roundName);
		// The previous round is the level data one index before the round's index.
		return GameManager.Instance.levelLoader.GetLevelDatebyIndex (index - 1);
	}

	LevelData GetPreviousLevel (string levelName)
	{
		int prevLevelDataIndex = GameManager.Instance.levelLoader.GetLevelIndex (levelName);
		if ((prevLevelDataIndex - 1) >= 0) {
			return GameManager.Instance.levelLoader.GetLevelDatebyIndex (prevLevelDataIndex - 1);
		} else {
			return null;
		}
	}
}
