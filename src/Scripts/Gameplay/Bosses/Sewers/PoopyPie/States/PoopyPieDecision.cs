/*
 * Runs a pass-through state that picks the next state on entry from the boss's ChangedPhase. None,
 * phase 1 and phase 3 lead to ToState, while phases 2 and 4 lead to the second-phase state, so the
 * attack pattern alternates as phases change. Any other phase value leaves the machine in this
 * state.
 */
using UnityEngine;
using System;

[Serializable]
public class PoopyPieDecision : State {

	PoopyPie poopy;

	string SecondPhase;
    
	public void Init (StateMachine fsm, Entity enemy, string toState, string secondPhase)
    {
        base.Init (fsm);
		poopy = enemy as PoopyPie;
        ToState = toState;
		SecondPhase = secondPhase;
    }

	public override void DoBefore ()
	{
		if (poopy.ChangedPhase == BossBase.BossPhases.NONE || poopy.ChangedPhase == BossBase.BossPhases.PHASE_1) {
			ChangeState (ToState);
		} else {
			if (poopy.ChangedPhase == BossBase.BossPhases.PHASE_2) {
				ChangeState (SecondPhase);
			} else if (poopy.ChangedPhase == BossBase.BossPhases.PHASE_3) {
				ChangeState (ToState);
			} else if (poopy.ChangedPhase == BossBase.BossPhases.PHASE_4) {
				ChangeState (SecondPhase);
			}
		}
	}

	public override void UpdateState (float deltaTime)
    {
    }

	public override void DoAfter ()
    {
        
    }
}
