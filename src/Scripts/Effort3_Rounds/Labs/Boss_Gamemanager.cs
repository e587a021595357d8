/*
 * Boss round for the labs. It activates the professor probe when the intro starts and raises
 * GAME_STARTED when LABS_BOSS_PART_1 ends. A boss death starts the outro dialog. When that dialog
 * ends, the probe is deactivated and GAME_COMPLETED follows after roundEndDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class LabsRound10 : RoundStateBase
{
    public ProffesorProbe proffesorProbe;

    protected override void IntroStarted()
    {
        proffesorProbe.isActive = true;
    }

    protected override void GameStarted()
    {
    }

    protected override void AllEnemiesDied()
    {
    }

    protected override void PreComplete()
    {
    }

    protected override void GameCompleted()
    {
    }

    protected override void GameLost()
    {
    }

    /// <summary>
    /// Dialog ids other than these two are ignored.
    /// </summary>
    protected override void DialogWithIDCompleted(string dialogID)
    {
        

        switch (dialogID)
        {
            case Dialogs.LABS_BOSS_PART_1:
                Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));

                break;

            case Dialogs.LABS_BOSS_OUTRO_PART_1:
                proffesorProbe.Deactivate();
                StartCoroutine(RoundCompleted(gameplayManager.LevelInfo.roundEndDelay));
                break;
        }
    }

    /// <summary>
    /// The coroutine runs on this MonoBehaviour, so deactivating its GameObject before the delay
    /// ends stops the completion event.
    /// </summary>
    IEnumerator RoundCompleted(float delay)
    {
        yield return new WaitForSeconds(delay);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_COMPLETED));
    }

    protected override void BossDied(BossBase boss)
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.LABS_BOSS_OUTRO_PART_1);
    }
}
