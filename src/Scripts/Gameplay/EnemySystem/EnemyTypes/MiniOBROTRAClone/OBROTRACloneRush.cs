/*
 * Rushes the enemy to a point next to the player on the side it starts from. The target is fixed
 * once on entry, offSet units from where the player stands at that moment. Each update moves
 * toward the target and faces it until the enemy is within offSet of it, then passes to ToState.
 */
using System;
using UnityEngine;

[Serializable]
public class OBROTRACloneRush : State
{
    public float moveSpeed;
    public float offSet = 2f;

    private EnemyBase enemyBase;
    /// <summary>
    /// Not updated after entry, so the enemy runs to where the player was.
    /// </summary>
    private Vector3 targetPosition;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        SetTargetPosition();
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Run" });
    }

    public override void UpdateState(float deltaTime)
    {
        float dist = AIHelper.GetDistance(enemyBase.transform.position, targetPosition);

        // Example: a player at x 5 and an enemy at x 15 on the same row give a target at x 7. The
        // enemy runs until it is within 2 of the target, about x 9, and then the state ends.
        if (dist > offSet)
        {
            AIHelper.MoveTowards(enemyBase.transform, targetPosition, deltaTime, moveSpeed);
            enemyBase.CheckForFlip(targetPosition.x);
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {

    }

    void SetTargetPosition()
    {
        Vector3 targetPlayerPos = enemyBase.gameplayManager.PlayerManager.Player.transform.position;

        if (enemyBase.transform.position.x > targetPlayerPos.x)
        {
            // The enemy stays on its own side of the player. Coming from the right, the target is
            // offSet to the player's right.
            targetPosition = new Vector3(targetPlayerPos.x + offSet, targetPlayerPos.y, targetPlayerPos.z);
        }
        else
        {
            targetPosition = new Vector3(targetPlayerPos.x - offSet, targetPlayerPos.y, targetPlayerPos.z);
        }
    }
}
