using System;
using UnityEngine;

/// <summary>
/// Picks the next attack: missiles in the odd phases; in the even ones he alternates
/// driving out of the screen (and back at the player) with the missiles
/// </summary>
[Serializable]
public class ProffesorDecision : State
{
    private ProffesorProbe probe;
    private string secondState;
    private bool wentOut;

    public void Init(StateMachine fsm, Entity enemy, string toState, string secondState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;
        this.secondState = secondState;
    }

    public override void DoBefore()
    {
        bool evenPhase = probe.ChangedPhase == BossBase.BossPhases.PHASE_2 || probe.ChangedPhase == BossBase.BossPhases.PHASE_4;

        if (evenPhase && !wentOut)
        {
            wentOut = true;
            ChangeState(secondState);
        }
        else
        {
            wentOut = false;
            ChangeState(ToState);
        }
    }

    public override void UpdateState(float deltaTime)
    {
    }

    public override void DoAfter()
    {
    }
}
