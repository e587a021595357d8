/*
 * Base for per-round controllers: it turns round-state events, dialog completions and boss deaths
 * into calls to abstract hooks that each round overrides. Dialog and boss subscriptions follow
 * enable and disable. The round-state listener is registered in Init and cancelled in OnDestroy,
 * so state hooks fire only after Init has been called.
 */
using UnityEngine;
using StrUtil.Easing;

public abstract class RoundStateBase : MonoBehaviour, EventListener, IAddGameplayManager
{
    protected GamePlayManager gameplayManager;

    #region Abstract Functions
    protected abstract void IntroStarted();
    protected abstract void GameStarted ();
    protected abstract void AllEnemiesDied ();
    protected abstract void GameCompleted ();
	protected abstract void PreComplete ();
    protected abstract void GameLost();

    protected abstract void DialogWithIDCompleted(string dialogID);
    protected abstract void BossDied(BossBase boss);
    #endregion

    void OnEnable()
    {
        BossBase.OnBossDied += BossBase_Event_BossDied;
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        BossBase.OnBossDied -= BossBase_Event_BossDied;
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

	protected virtual void OnDestroy()
	{
		Eve.CancelListener(this, "RoundStateBase");
	}

    /// <summary>
    /// Overrides should call base.Init so that gameplayManager is set and the round-state listener
    /// is registered.
    /// </summary>
    public virtual void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;

		Eve.Listen<E_RoundState>(Round, this);
	}

    #region Event Handler
    void Round(BaseEvent bEvent)
	{
		// The cast relies on this handler receiving E_RoundState events, the type registered in
		// Init. States not listed below are ignored.
		E_RoundState param = (E_RoundState)bEvent;
		
		switch (param.State) {
		case RoundState.INTRO_STARTED:
			IntroStarted();
			break;
		case RoundState.GAME_STARTED:
			GameStarted ();
			break;			
		case RoundState.ALL_ENEMIES_DIED:
			AllEnemiesDied();
			break;
		case RoundState.PRE_COMPLETE:
			PreComplete();
			break;
		case RoundState.GAME_COMPLETED:
			GameCompleted ();
			break;
        case RoundState.GAME_LOST:
            GameLost();
            break;
		}
	}

    void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        DialogWithIDCompleted(id);
    }

    void BossBase_Event_BossDied(BossBase boss)
    {
        BossDied(boss);
    }
    #endregion
}
