/*
 * An Asmund state that only binds to the state machine in Init; its entry, update and exit do
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AsmundSummonState : State {
    public void Init(StateMachine fsm, Entity entity) {
        Init(fsm);
    }

    public override void DoBefore() {
    }

    public override void UpdateState(float deltaTime) {
    }

    public override void DoAfter() {
    }
}
