/*
 * Shows a level's lock and completion icons. OnEnable resets them to locked and not completed,
 * because UpdateUI only ever reveals completed and hides locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelStates : MonoBehaviour {

	public Image locked;
	public Image completed;

	private void OnEnable()
	{
		locked.enabled = true;
		completed.enabled = false;
	}

	public void UpdateUI(LevelData RoundInfo)
	{
		if(RoundInfo.completed)
			completed.enabled = true;

		if(RoundInfo.unlocked)
			locked.enabled = false;
	}
}
