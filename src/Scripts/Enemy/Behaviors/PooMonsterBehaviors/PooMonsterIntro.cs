/*
 * Walks an enemy in from its spawn side. Entry faces the player, plays Entrance and targets an x
 * inset by offSet from the spawn-side edge of the player bounds, keeping the current y. Updates
 * move it at speed until it is within 0.5 units, then switch to ToState, and a START animation
 * event switches as well. Unlike the other intros, this one leaves the colliders as they are.
 */
using UnityEngine;
using System;

[Serializable]
public class PooMonsterIntro : State
{
    public float offSet;
    EnemyBase enemy;
    Vector2 targetPosition;
    public float speed = 1;

    public void Init(StateMachine fsm, EnemyBase Enemy, string toState)
    {
        base.Init(fsm);
        enemy = Enemy;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemy.CheckForFlip(enemy.gameplayManager.PlayerManager.Player.transform.position.x);
        enemy.AnimatorBase.PlayAnimation("Entrance");
        // If SpawnSide matches neither case, x stays 0.
        float x = 0;

        switch (enemy.spawnPoint.SpawnSide)
        {
            case SpawnSides.LEFT:
                x = enemy.gameplayManager.ActiveArea.PlayerBounds.min.x + offSet;
                break;
            case SpawnSides.RIGHT:
                x = enemy.gameplayManager.ActiveArea.PlayerBounds.max.x - offSet;
                break;
        }
        targetPosition = new Vector3(x, enemy.transform.position.y);
    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance(enemy.transform.position, targetPosition);
        // The check is strictly greater, so exactly 0.5 counts as arrived.
        if (distance > 0.5f)
        {
            AIHelper.MoveTowards(enemy.transform, targetPosition, deltaTime, speed);
        }
        else
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        base.OnAnimationTrigger(aEvent);
        switch (aEvent)
        {
            case AnimationEvents.START:
                ChangeState(ToState);
                break;
        }
    }
}
