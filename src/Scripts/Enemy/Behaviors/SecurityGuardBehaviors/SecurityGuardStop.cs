/*
 * Pauses the guard: entry plays Stop and clears the timer, each update keeps it facing the player,
 * and after stopTime seconds it moves to ToState.
 */
using UnityEngine;
using System;
[Serializable]
public class SecurityGuardStop:State {

    SecurityGuardBrain guard;
    public float stopTime = 3;
    float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        guard = enemy as SecurityGuardBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        guard.AnimatorBase.PlayAnimation("Stop");
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        guard.CheckForFlip(guard.gameplayManager.PlayerManager.Player.transform.position.x);
        // The check is strict, so with stopTime 3 the state leaves on the first update past 3 s.
        if(_timer>stopTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }


}
