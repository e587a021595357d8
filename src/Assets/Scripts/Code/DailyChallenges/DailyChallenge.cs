/*
 * Base component for daily challenge modes. Init subscribes to round-state events, reads the
 * challenge id chosen on the menu card and keeps the gameplay manager. Round passes each round
 * state either to an overridable hook or to the shared completion and failure paths. Completion
 * shows a popup, marks the id completed in the challenges loader and raises a pause event. Failure
 * shows its own popup and pauses, but only the first time. Subclasses call ChallengeCompleted or
 * ChallengeFailed from their own event handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DailyChallenge : MonoBehaviour, EventListener
{
    protected GamePlayManager gameplayManager;

    private string ID = string.Empty;
    private bool challengedEnded;

    public virtual void Init(GamePlayManager gameplayManager)
    {
        Eve.Listen<E_RoundState>(Round, this);
        // The id is the static value set by ChallengeCard.ChooseChallenge before the challenge
        // scene loads, so Init must run after that choice.
        ID = ChallengeCard.SelectedChalengeID;
        this.gameplayManager = gameplayManager;
    }

    protected void ChallengeCompleted()
    {
        // The popup callback logs an analytics event carrying this challenge's id.
        MonoSingleton<PopUpManager>.Instance.LoadPopUp("Challenge Completed Popup", "Challenge Complete", "congratz!", null, delegate ()
        {
			EventBuilder.Build(AdCategories.IS.DAILY_COMPLETE_GP, AdActions.IS.HOME,  new Dictionary<string, object>()
                {
                    { "filter-name", this.ID },
                });
        });

        gameplayManager.GameManager.challengesLoader.ChallengeCompleted(ID);

        Eve.TriggerEvent(new E_GameIsPaused(true, true));
    }

    protected void ChallengeFailed()
    {
        // Only the first failure shows the popup and pauses; ChallengeCompleted does not set this
        // flag.
        if (!challengedEnded)
        {
            MonoSingleton<PopUpManager>.Instance.LoadPopUp("Challenge Failed Popup", "Challenge failed", "sucka!", null, delegate ()
            {
				EventBuilder.Build(AdCategories.IS.DAILY_FAILED_GP, AdActions.IS.HOME,  new Dictionary<string, object>()
	                {
	                    { "filter-name", this.ID },
	                });
            });

            Eve.TriggerEvent(new E_GameIsPaused(true, true));

            challengedEnded = true;
        }

    }

    protected virtual void GameStarted() { }

     protected virtual void AllEnemiesDied() { }

    private void Round(BaseEvent bEvent)
    {
        // Listen<E_RoundState> registered this handler, so the cast matches the event type.
        E_RoundState e_RoundState = bEvent as E_RoundState;
        switch (e_RoundState.State)
        {
            case RoundState.GAME_STARTED:
                GameStarted();
                break;

            case RoundState.ALL_ENEMIES_DIED:
                AllEnemiesDied();
                break;

            case RoundState.GAME_LOST:
                ChallengeFailed();
                break;

            case RoundState.GAME_COMPLETED:
                ChallengeCompleted();
                break;
        }
    }

}
