/*
 * Runs a list of traps one after another. StartNextTrap activates the trap at the current index
 * and hooks its finish callback, which waits roundTimerStartDelayAfterButton seconds and then
 * starts the next trap. Init initializes every trap and relays pause events to all of them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapsManager : MonoBehaviour, EventListener
{
	public BaseTrapClass[] trapManagers;

	public float roundTimerStartDelayAfterButton = 1;

	private int _currentTrapIndex;

	void OnDestroy()
	{
		Eve.CancelListener(this, "TrapsManager");
	}

	public void Init(GamePlayManager gameplayManager)
	{
		Eve.Listen<E_GameIsPaused>(GameIsPaused, this);

		foreach (var item in trapManagers) {
			item.Init(gameplayManager);
		}
	}

    public void StartNextTrap()
    {
        // Past the last trap nothing happens, so the chain stops once the final trap finishes.
        if (_currentTrapIndex < trapManagers.Length)
        {
            trapManagers[_currentTrapIndex].Activate();
            trapManagers[_currentTrapIndex].OnTrapFinished = CurrentTrapFinished;

            _currentTrapIndex++;
        }
    }

	public void Complete()
	{
		// Completes the most recently started trap, which sits one below the advanced index.
		trapManagers[_currentTrapIndex - 1].Complete();
    }

    void CurrentTrapFinished()
    {
        StartCoroutine(StartStageLogicAfterDelay(roundTimerStartDelayAfterButton));
    }

    IEnumerator StartStageLogicAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        StartNextTrap();
    }

	void GameIsPaused (BaseEvent bEvent)
	{
		E_GameIsPaused param = (E_GameIsPaused)bEvent;
		
		foreach (var item in trapManagers) {
			item.Paused(param.PauseGame);
		}
	}
}
