/*
 * A timed chase with both block colliders live. Init links the two SecurityDroidCollider instances
 * to the droid, entry plays Hover and activates them, and each update closes in on the player
 * until it is within attackDistance. After duration seconds the state moves to ToState. Leaving
 * deactivates both colliders and resets the timer, so the next hover gets the full duration.
 */
using UnityEngine;
using System;

[Serializable]
public class SecurityDroidHoverState : State
{
    public SecurityDroidCollider leftBlockCollider;
    public SecurityDroidCollider rightBlockCollider;
    EnemyBase enemyBase;
    float timer;
    Transform playerTransform;
    public float duration = 10f;
    public float moveSpeed = 6;
    public float attackDistance = 1f;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
       leftBlockCollider.Init(enemyBase);
        rightBlockCollider.Init(enemyBase);
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Hover");
        leftBlockCollider.Activate();
        rightBlockCollider.Activate();
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > duration)
        {
            ChangeState(ToState);
        }
        else
        {
            // The player transform is read again on every update rather than cached from entry.
            playerTransform = enemyBase.gameplayManager.PlayerManager.Player.transform;
            float distance = AIHelper.GetDistance(enemyBase.transform.position, playerTransform.position);
            if (distance > attackDistance)
            {
                AIHelper.MoveTowards(enemyBase.transform, playerTransform.position, Time.deltaTime, moveSpeed);
            }
        }
    }

    public override void DoAfter()
    {
        leftBlockCollider.Deactivate();
        rightBlockCollider.Deactivate();
        timer = 0;
    }
}
