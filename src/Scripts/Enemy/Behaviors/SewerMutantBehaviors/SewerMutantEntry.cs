/*
 * Walks the mutant in from its spawn side with its colliders off. Entry faces the player, plays
 * Entrance, targets an x offSet units inside the spawn-side edge of the player bounds at the
 * current y, and disables every non-null collider. Updates move it at speed until it is within 0.5
 * units, then switch to ToState, as a STOP animation event also does. Leaving re-enables the
 * colliders.
 */
using UnityEngine;
using System;
[Serializable]
public class SewerMutantEntry : State
{
    EnemyBase enemyBase;
    Vector2 targetPosition;
    public float speed = 10;
    /// <summary>
    /// With the default of 5, a RIGHT spawn with bounds max.x 20 targets x 15.
    /// </summary>
    public float offSet = 5;

    public void Init(StateMachine fsm, EnemyBase Enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = Enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);
        enemyBase.AnimatorBase.PlayAnimation("Entrance");
        // Stays 0 for any SpawnSide other than LEFT or RIGHT.
        float x = 0;
        switch (enemyBase.spawnPoint.SpawnSide)
        {
            case SpawnSides.LEFT:
                x = enemyBase.gameplayManager.ActiveArea.PlayerBounds.min.x + offSet;
                break;
            case SpawnSides.RIGHT:
                x = enemyBase.gameplayManager.ActiveArea.PlayerBounds.max.x - offSet;
                break;
        }
        targetPosition = new Vector3(x, enemyBase.transform.position.y);
        foreach (Collider2D collider in enemyBase.Colliders)
        {
            if (collider != null)
            {
                collider.enabled = false;
            }
        }
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(enemyBase.transform.position, targetPosition);
        if (distance > 0.5f)
        {
            AIHelper.MoveTowards(enemyBase.transform, targetPosition, deltaTime, speed);
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        // Restores the colliders disabled in DoBefore, whichever event ended the state.
        foreach (Collider2D collider in enemyBase.Colliders)
        {
            if (collider!=null)
            {
                collider.enabled = true;
            }
        }
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        switch (aEvent)
        {
            case AnimationEvents.STOP:
                ChangeState(ToState);
                break;
        }
    }
}
