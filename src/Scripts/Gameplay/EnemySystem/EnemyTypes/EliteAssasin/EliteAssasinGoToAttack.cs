/*
 * Moves an enemy into striking position before it attacks, keeping it inside the camera's
 * horizontal span less a 3-unit margin on each side. Each update compares the distance to the
 * player with minDistance and with the melee reach read from the brain's MeleeState. From that it
 * walks toward the player, backs off to a point one reach away, lines up vertically, or hands over
 * to ToState. Any disabled colliders are switched back on at entry, and the enemy is turned to
 * face the player every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class EliteAssasinGoToAttack : State
{
    public float moveSpeed = 6f;
    public float minDistance = 3f;

    /// <summary>
    /// Margin in world units kept between the enemy and each camera edge.
    /// </summary>
    private float areaOffset = 3f;

    private EliteAssasinBrain enemyBase;
    private Vector3 leftCameraBorder;
    private Vector3 rightCameraBorder;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EliteAssasinBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        float distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
        // The walk clip starts only when the player is out of reach at entry.
        if (distance > enemyBase.MeleeState.AttackDistance)
        {
            enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Walk" });
        }

        foreach (Collider2D col in enemyBase.Colliders)
        {
            if (col != null && !col.enabled)
            {
                col.enabled = true;
            }
        }
    }

    public override void UpdateState(float deltaTime)
    {
        // Borders are rebuilt every update from the current camera bounds. They copy the enemy's y
        // and z, so only x differs from its position.
        leftCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Min.x + areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);
        rightCameraBorder = new Vector3(enemyBase.gameplayManager.CameraManager.CameraFollow.Max.x - areaOffset, enemyBase.transform.position.y, enemyBase.transform.position.z);

        // An enemy exactly on a border matches neither branch and does not move, though it still
        // turns to face the player.
        if (enemyBase.transform.position.x > leftCameraBorder.x && enemyBase.transform.position.x < rightCameraBorder.x)
        {
            //move to player
            float distance = AIHelper.GetDistance(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position);
            if (distance > enemyBase.MeleeState.AttackDistance)
            {
                AIHelper.MoveTowards(enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
            }
            else if (distance < minDistance)
            {
                // The enemy is too close. If it is within minDistance of either border it attacks
                // instead of backing into the edge; otherwise it retreats.
                float disLeft = AIHelper.GetDistance(enemyBase.transform.position, leftCameraBorder);
                float disRight = AIHelper.GetDistance(enemyBase.transform.position, rightCameraBorder);

                if (disLeft < minDistance || disRight < minDistance)
                {
                    ChangeState(ToState);
                }
                else
                {
                    // Example: with the player at x 10, the enemy at x 11 and a reach of 3.5, the
                    // target x is 13.5, on the enemy's side of the player.
                    Vector2 newTarget = enemyBase.gameplayManager.PlayerManager.Player.transform.position;
                    if (enemyBase.gameplayManager.PlayerManager.Player.transform.position.x < enemyBase.transform.position.x)
                    {
                        newTarget.x = enemyBase.gameplayManager.PlayerManager.Player.transform.position.x + enemyBase.MeleeState.AttackDistance;
                    }
                    else
                    {
                        newTarget.x = enemyBase.gameplayManager.PlayerManager.Player.transform.position.x - enemyBase.MeleeState.AttackDistance;
                    }

                    AIHelper.MoveTowards(enemyBase.transform, newTarget, deltaTime, moveSpeed);
                }
            }
            else
            {
                // Between minDistance and reach (3 to 3.5 with the defaults), the enemy attacks
                // once its vertical alignment is within 2.5 units. Otherwise it moves straight up
                // or down at its own x toward the player's y.
                if (AIHelper.CheckYAxis(enemyBase.transform.position,enemyBase.gameplayManager.PlayerManager.Player.transform.position,2.5f))
                {
                    ChangeState(ToState);
                }
                else
                {
                    Vector3 playerPos = new Vector3(enemyBase.transform.position.x,enemyBase.gameplayManager.PlayerManager.Player.transform.position.y);
                    AIHelper.MoveTowards(enemyBase.transform, playerPos, deltaTime, moveSpeed);
                }
            }
        }
        else if (enemyBase.transform.position.x < leftCameraBorder.x || enemyBase.transform.position.x > rightCameraBorder.x)
        {
            // Outside the margins, the enemy walks straight toward the player whatever the
            // distance.
            AIHelper.MoveTowards(enemyBase.transform, enemyBase.gameplayManager.PlayerManager.Player.transform.position, deltaTime, moveSpeed);
        }

        enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
    }

    public override void DoAfter()
    {

    }
}
