/*
 * Plays a knockback animation on entry and does nothing else. No step here moves to ToState, so
 * the state holds until something else changes it.
 */
using UnityEngine;

[System.Serializable]
public class FistedState : State
{
    private EnemyBase _enemyBase;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _enemyBase.AnimatorBase.PlayAnimation("Knockback");
    }
    public override void UpdateState(float deltaTime)
    {
    }
    public override void DoAfter()
    {

    }

}
