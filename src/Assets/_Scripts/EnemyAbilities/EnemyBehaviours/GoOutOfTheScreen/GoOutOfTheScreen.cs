using UnityEngine;
using System;
using DG.Tweening;

[Serializable]
public class GoOutOfTheScreen : State
{
    private EnemyBase enemyBase;
    public float speed = 15.0f;
    private float offset = 7.0f; // Offset from the starting area and when he should leave the fase.

    // Determine if the direction is left or right
    private Vector3 dir;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Walk");

        SetDirection();
    }

    public override void UpdateState(float deltaTime)
    {
        // Move towards exit
        AIHelper.MoveTowards(enemyBase.transform, enemyBase.transform.position + dir, deltaTime, speed);

        // Any dir other than left is treated as moving right.
        if(dir == Vector3.left)
        {
            // Check if it's out of bounds
            if(enemyBase.transform.position.x < enemyBase.gameplayManager.ActiveArea.CameraBounds.min.x - offset)
            {
                ChangeState(ToState);
            }
        }
        else // else -> position x bigger than max
        {
            if(enemyBase.transform.position.x > enemyBase.gameplayManager.ActiveArea.CameraBounds.max.x + offset)
            {
                ChangeState(ToState);
            }
        }
    }

    public override void DoAfter()
    {
    }

    private void SetDirection()
    {
        // Get player position
        Transform playerPos = enemyBase.gameplayManager.PlayerManager.Player.transform;

        // The enemy leaves on the side away from the player. When both x values are equal, neither
        // branch runs and dir keeps its last value.
        if (enemyBase.transform.position.x < playerPos.position.x)
        {
            dir = Vector3.left;
            enemyBase.CheckForFlip(enemyBase.gameplayManager.CameraManager.CameraFollow.Min.x);
        }
        else if (enemyBase.transform.position.x > playerPos.position.x)
        {
            dir = Vector3.right;
            enemyBase.CheckForFlip(enemyBase.gameplayManager.CameraManager.CameraFollow.Max.x);
        }
    }
}
