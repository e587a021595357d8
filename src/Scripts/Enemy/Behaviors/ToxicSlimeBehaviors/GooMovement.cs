/*
 * Moves the slime in goo form. Entry clears the timer, plays Goo and disables its enabled
 * colliders, and each update then creeps toward the player at moveSpeed. The state leaves for
 * ToState once duration seconds pass or the player comes within distanceToAttack (3 units),
 * whichever happens first.
 */
using UnityEngine;
using System;
[Serializable]
public class GooMovement : State
{
    EnemyBase enemyBase;
    float timer;
    public float moveSpeed = 3f;
    public float duration = 10f;
    float distanceToAttack = 3;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation("Goo");
        foreach (Collider2D collider in enemyBase.Colliders)
        {
            if (collider != null && collider.enabled == true)
            {
                collider.enabled = false;
            }
        }
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // The time limit is checked before distance, and the return stops any move in that same
        // update.
        if (timer >= duration)
        {
            ChangeState(ToState);
            return;
        }
        float distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
            if (distance > distanceToAttack)
        {
            AIHelper.MoveTowards(enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
        }
        else
        {
            ChangeState(ToState);
            return;
        }

    }

    public override void DoAfter()
    {
        timer = 0;
    }
}
