/*
 * Waits waitTime seconds, counted down from each entry, then moves the boss to ToState.
 */
using System;

[Serializable]
public class FinalBossIdle : State {
    public float waitTime = 5f;
    private FinalBossBrain boss;
    private float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as FinalBossBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _timer = waitTime;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer -= deltaTime;
        // The test is strictly below zero, so with a waitTime of 0 the change comes on the first
        // update with a positive deltaTime.
        if (_timer < 0)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }
}
