/*
 * State that routes the boss by phase. On entry it goes to its first target in phases 1 and 3 and
 * to the second target otherwise, so it never stays. PhaseChange forces the bubble state on a
 * change into phase 1 or 3, and the tentacle state on a change into phase 2 or 4. It does neither
 * while the boss is already in one of those two states.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeDecisionState : State
{
    private CaptainSailorMoon boss;
    private string secondState;

    public void Init(StateMachine fsm, Entity entity, string toState, string secondState)
    {
        base.Init(fsm, toState);

        boss = entity as CaptainSailorMoon;
        this.secondState = secondState;
    }

    public override void DoBefore()
    {
        // Phases 2 and 4, and any other value, go to secondState.
        if (boss.ChangedPhase == BossBase.BossPhases.PHASE_1 || boss.ChangedPhase == BossBase.BossPhases.PHASE_3)
        {
            ChangeState(ToState);
        }
        else
        {
            ChangeState(secondState);
        }
    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {

    }

    public void PhaseChange()
    {
        // Returning here lets a running tentacle or bubble attack finish before a phase switch
        // takes effect.
        if (boss.CurrentState as CaptainAnimeSummonTentacle != null || boss.CurrentState as CaptainAnimeBlowBubble != null)
        {
            return;
        }

        // Nothing happens when the current and changed phases are the same.
        if (boss.CurrentPhase != boss.ChangedPhase)
        {
            if (boss.ChangedPhase == BossBase.BossPhases.PHASE_1 || boss.ChangedPhase == BossBase.BossPhases.PHASE_3)
            {
                stateMachine.ChangeState<CaptainAnimeBlowBubble>();
                return;
            }
        }

        if (boss.CurrentPhase != boss.ChangedPhase)
        {
            if (boss.ChangedPhase == BossBase.BossPhases.PHASE_2 || boss.ChangedPhase == BossBase.BossPhases.PHASE_4)
            {
                stateMachine.ChangeState<CaptainAnimeSummonTentacle>();
                return;
            }
        }
    }
}
