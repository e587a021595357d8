/*
 * Brings an enemy in with an arcing jump from its spawn position to the left or right edge of the
 * player bounds, inset by offSet and chosen by its spawn side. It then plays a landing animation
 * and after landTime passes to ToState. Colliders stay off from Init until DoAfter.
 */
using UnityEngine;

[System.Serializable]
public class JumpEntryState : State
{
    public float height = 5f;
    public float incrementValue=0.3f;
    public float offSet = 0f;

    private float landTime = 0.35f;

    private EnemyBase enemy;
    private Vector2 targetPosition;
    private float startTime;
    private bool landAnimation;
    private Vector2 initialPosition;
    private float incrementor;

    public void Init(StateMachine fsm, EnemyBase Enemy, string toState)
    {
        base.Init(fsm);

        enemy = Enemy;
        ToState = toState;

        foreach (Collider2D col in enemy.Colliders)
        {
            if (col != null)
                col.enabled = false;
        }
    }

    public override void DoBefore()
    {
        float spawnTransformXPos = 0f;
        // A spawn side other than LEFT or RIGHT leaves the target x at 0.
        switch (enemy.spawnPoint.SpawnSide)
        {
            case SpawnSides.LEFT:
                spawnTransformXPos = enemy.gameplayManager.ActiveArea.PlayerBounds.min.x + offSet;
                break;

            case SpawnSides.RIGHT:
                spawnTransformXPos = enemy.gameplayManager.ActiveArea.PlayerBounds.max.x - offSet;
                break;
        }

        targetPosition = new Vector3(spawnTransformXPos, enemy.transform.position.y);
        initialPosition = enemy.transform.position;

        enemy.AnimatorBase.PlayAnimation("Entrance");

        enemy.CheckForFlip(targetPosition.x);

    }

    public override void UpdateState(float deltaTime)
    {        
        float d = AIHelper.GetDistance(enemy.transform.position, targetPosition);
        if (d > 0.1f)
        {
            // Progress grows by a fixed incrementValue per update, not by time; with 0.3 it goes
            // 0.3, 0.6, 0.9, 1.2.
            incrementor += incrementValue;
            Vector3 displacePosition = Vector2.Lerp(initialPosition, targetPosition, incrementor);
            // Vector2.Lerp clamps progress, and the sine adds full height at the midpoint and none
            // at either end. At 1.2 the position is the target with no lift, which ends the jump.
            displacePosition.y = displacePosition.y + height * Mathf.Sin(Mathf.Clamp01(incrementor) * Mathf.PI);
            enemy.transform.position = displacePosition;
        }
        else
        {
            //Land                
            if (landAnimation == false)
            {
                enemy.AnimatorBase.PlayAnimation("Land");
                landAnimation = true;
                startTime = Time.time;
            }
            else
                if (Time.time - startTime > landTime)
                ChangeState(this.ToState);
        }
    }

    public override void DoAfter()
    {
        foreach (Collider2D col in enemy.Colliders)
        {
            if (col != null)
                col.enabled = true;
        }
        // Lets the next entry play the land animation again.
        landAnimation = false;

    }
}
