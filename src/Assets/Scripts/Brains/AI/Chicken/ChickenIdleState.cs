/*
 * Plays the chicken's idle animation and waits idleTime seconds, counted from the passed deltaTime
 * and reset on each entry, before passing to ToState.
 */
using UnityEngine;

[System.Serializable]
public class ChickenIdleState : State 
{
    public float idleTime = 1f;

    private Chicken _enemyBase;
    private float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);        

        _enemyBase = enemy as Chicken;
        ToState = toState;
    }

    public override void DoBefore()
    {
		_enemyBase.AnimatorBase.PlayAnimation("Idle");
        _timer = 0f;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (_timer > idleTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        
    }
}
