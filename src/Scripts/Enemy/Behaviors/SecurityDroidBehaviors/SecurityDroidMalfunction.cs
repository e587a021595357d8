/*
 * A timed window in which the droid can be damaged. Entry plays the malfunction animation, sets
 * CanBeDamaged and enables any disabled colliders. After duration seconds the state moves to
 * ToState, and leaving undoes both the damage flag and the colliders.
 */
using UnityEngine;
using System;

[Serializable]
public class SecurityDroidMalfunction : State
{
    EnemyBase droid;
    float _timer = 0;
    public float duration = 3;

    public void Init(StateMachine fsm, Entity enemy,  string toState)
    {
        base.Init(fsm);
        droid = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        droid.AnimatorBase.PlayAnimation("Malfuction");
        droid.CanBeDamaged = true;
        // Reset on entry so each malfunction lasts the full duration.
        _timer = 0;
        foreach (Collider2D collider in droid.Colliders)
        {
            if (collider != null&&collider.enabled==false)
            {
                collider.enabled = true;
            }
        }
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
        droid.CanBeDamaged = false;
        foreach (Collider2D collider in droid.Colliders)
        {
            if (collider != null && collider.enabled == true)
            {
                collider.enabled = false;
            }
        }
    }
}
