/*
 * Boss state that drives the Professor to targetPosition, then either starts the labs boss dialog
 * or changes to ToState. During an intro that has not been skipped, he waits at the spot, and
 * dialogStarted keeps the dialog from starting again on later frames. He stays in this state until
 * GameState leaves INTRO_STARTED; the next update then changes state. The cattleguard collider is
 * on only if the round was in GAME_STARTED on entry, and DoAfter turns it off.
 */
using System;
using UnityEngine;

/// <summary>
/// The Professor drives (back) to his spot. The first time, in the intro, he stops there and talks
/// </summary>
[Serializable]
public class ProffesorProbInitGoIn : State
{
    public Vector2 targetPosition;
    public float speed = 5f;

    private ProffesorProbe probe;
    private bool dialogStarted;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;
    }

    public override void DoBefore()
    {
        dialogStarted = false;

        probe.CheckForFlip(targetPosition.x);
        probe.ProbeAnimator.Walk(true);
        probe.cattleguard.ToggleColliderOn(GamePlayManager.GameState == RoundState.GAME_STARTED);
        probe.gameplayManager.GameManager.soundManager.PlayFXSound(probe.GetAudio(ProffesorProbe.AudioType.MOVE), false);
    }

    public override void UpdateState(float deltaTime)
    {
        // Within 0.1 of the target he counts as arrived and stops moving.
        if (AIHelper.GetDistance(probe.transform.position, targetPosition) > 0.1f)
        {
            AIHelper.MoveTowards(probe.transform, targetPosition, deltaTime, speed);
        }
        else if (GamePlayManager.GameState == RoundState.INTRO_STARTED && !probe.HasSkippedIntro)
        {
            //The round starts when the dialog ends (LabsRound10)
            if (!dialogStarted)
            {
                dialogStarted = true;
                probe.ProbeAnimator.Walk(false);
                PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.LABS_BOSS_PART_1);
            }
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        probe.ProbeAnimator.Walk(false);
        probe.cattleguard.ToggleColliderOn(false);
    }
}
