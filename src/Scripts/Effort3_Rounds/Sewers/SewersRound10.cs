/*
 * Round state for the sewers boss. SEWERS_BOSS_PART_1 is started by SewerBossActivationCollider
 * when the player enters its trigger, and when that dialog ends GAME_STARTED is raised. The boss's
 * death starts the first outro dialog.
 */
using System.Collections;
using UnityEngine;

public class SewersRound10 : RoundStateBase
{

    public PoopyPie poopyPie;

    protected override void IntroStarted()
    {
      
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
    /// The game starts only after the boss dialog started by the activation collider ends, not when
    /// the intro starts. The two outro ids are matched but take no action here.
    /// </summary>
    protected override void DialogWithIDCompleted(string dialogID)
    {
        switch (dialogID)
        {
            case Dialogs.SEWERS_BOSS_PART_1:
                Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));

                break;

            case Dialogs.SEWERS_BOSS_OUTRO_PART_1:

                break;

            case Dialogs.SEWERS_BOSS_OUTRO_PART_2:

                break;
        }
    }

    protected override void BossDied(BossBase boss)
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.SEWERS_BOSS_OUTRO_PART_1);
    }

    protected IEnumerator RoundEnded(float time)
    {
        yield return new WaitForSeconds(time);
    }
}
