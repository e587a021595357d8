/*
 * Gathers every FootBallCannon under this object, including inactive ones, and hands each the
 * camera follower. It then drives them from global events: round start activates them, round
 * completion or loss finishes them, and pause events freeze or resume them.
 */
using UnityEngine;

public class FootBallManager : MonoBehaviour, EventListener, IAddGameplayManager
{
    private FootBallCannon[] cannons;

    public void Init(GamePlayManager gameplayManager)
    {
        // Cannons are cached once here, and the event handlers rely on this array being filled
        // before any event arrives.
        cannons = GetComponentsInChildren<FootBallCannon>(true);

        Eve.Listen<E_RoundState>(RoundCompleted, this);
        Eve.Listen<E_GameIsPaused>(GameIsPaused, this);

        foreach (FootBallCannon cannon in cannons)
        {
            cannon.Init(gameplayManager.CameraManager.CameraFollow);
        }
    }

    private void GameIsPaused(BaseEvent bEvent)
    {
        E_GameIsPaused pause = bEvent as E_GameIsPaused;
        foreach (FootBallCannon cannon in cannons)
        {
            cannon.Pause(pause.PauseGame);
        }
    }

    private void RoundCompleted(BaseEvent bEvent)
    {
        E_RoundState roundState = bEvent as E_RoundState;
        // Other round states leave the cannons as they are.
        switch (roundState.State)
        {
            case RoundState.GAME_STARTED:
                foreach (FootBallCannon cannon in cannons)
                {
                    cannon.Activate();
                }
                break;
            case RoundState.GAME_COMPLETED:
            case RoundState.GAME_LOST:
                foreach (FootBallCannon cannon in cannons)
                {
                    cannon.Finish();
                }
                break;
        }
    }
}
