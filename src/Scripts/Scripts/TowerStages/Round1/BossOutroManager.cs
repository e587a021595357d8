/*
 * Ends the round after a chosen dialog. When the dialog whose ID equals finalId completes, it
 * waits the level's roundEndDelay and then raises GAME_COMPLETED.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossOutroManager : MonoBehaviour, IAddGameplayManager
{
	public string finalId;

	private GamePlayManager gameplayManager;

	void OnEnable()
	{
		UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
	}
	
	void OnDisable()
	{
		UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
	}

	public void Init (GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;
	}

	void UIDialogs_Event_DialogWithIdCompleted(string id)
	{
		// Init must have run before this dialog completes, because the delay is read through
		// gameplayManager.
		if(finalId == id)
			StartCoroutine(RoundEnded(gameplayManager.LevelInfo.roundEndDelay));	
	}

	protected virtual IEnumerator RoundEnded(float time)
	{
		yield return new WaitForSeconds(time);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
	}
	
}
