/*
 * Plays a hit reaction: entry restarts the timer, fires the Hit trigger and snaps the enemy on X
 * against its facing, and once more than duration seconds of update time have built up the state
 * moves to ToState.
 */
using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class EnemyDamageState : State
{
    private EnemyBase _enemyBase;
    public float duration = 1.0f;
    private float _timer;
    SnapEntity snap = new SnapEntity();

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        _enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        _timer = 0.0f;
        _enemyBase.AnimatorBase.SetTrigger("Hit");
        snap.Snap(_enemyBase.transform, -_enemyBase.Direction, SnapEntity.SnapAxis.X);
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;

        if (_timer > duration)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }
}
