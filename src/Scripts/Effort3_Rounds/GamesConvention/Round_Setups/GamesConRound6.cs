/*
 * The intro dialog's end raises GAME_STARTED, and a boss death turns controls off and starts the
 * outro dialog. The outro's end raises PRE_COMPLETE rather than completing directly. PreComplete
 * then waits roundEndDelay seconds and raises GAME_COMPLETED, so completion goes through the
 * round-state flow.
 */
using System.Collections;
using UnityEngine;

public class GamesConRound6 : RoundStateBase
{
    protected override void IntroStarted()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.GAMESCON_Round_6_Intro);
    }

    protected override void GameStarted()
    {
    }

    protected override void AllEnemiesDied()
    {
    }

    /// <summary>
    /// Runs only after the outro dialog ends, because that is where PRE_COMPLETE is raised.
    /// </summary>
    protected override void PreComplete()
    {
         StartCoroutine(RoundEnded(gameplayManager.LevelInfo.roundEndDelay));
    }

    protected override void GameCompleted()
    {
    }

    protected override void GameLost()
    {
    }

    protected override void DialogWithIDCompleted(string dialogID)
    {
        if(Dialogs.GAMESCON_Round_6_Intro == dialogID)
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
        }

        if (Dialogs.GAMESCON_Round_6_Outro == dialogID)
        {
            Eve.TriggerEvent(new E_RoundState(RoundState.PRE_COMPLETE));
        }
    }

    /// <summary>
    /// The boss argument is not checked, so any boss death starts the outro.
    /// </summary>
    protected override void BossDied(BossBase boss)
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.GAMESCON_Round_6_Outro);
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
    }

    protected virtual IEnumerator RoundEnded(float time)
    {
        yield return new WaitForSeconds(time);

        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }
}
