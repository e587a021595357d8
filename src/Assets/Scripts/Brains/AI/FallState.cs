/*
 * Drops an enemy to a random height inside the player bounds at its current x, then plays a
 * landing animation and after landTime passes to ToState. Colliders are switched off in Init and
 * back on in DoAfter, so they stay off from setup until the first landing ends.
 */
using UnityEngine;

[System.Serializable]
public class FallState : State
{
    public float fallingSpeed = 30f;
    public float offSet=0f;
    private float landTime = 0.35f;

    private EnemyBase enemy;
    private Vector3 targetPosition;
    private float startTime;
    private bool landAnimation;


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
        enemy.AnimatorBase.PlayAnimation("Fall");

        float randY = Random.Range(enemy.gameplayManager.ActiveArea.PlayerBounds.min.y + offSet, enemy.gameplayManager.ActiveArea.PlayerBounds.max.y - offSet);

        targetPosition = new Vector3(enemy.transform.position.x, randY);

        // Faces the player once at entry; the facing is not updated during the fall.
        enemy.CheckForFlip(enemy.gameplayManager.PlayerManager.Player.transform.position.x);
    }

    public override void UpdateState(float deltaTime)
    {
        float d = AIHelper.GetDistance(enemy.transform.position, targetPosition);
        if ( d > 0.1f)
            AIHelper.MoveTowards(enemy.transform,targetPosition, deltaTime,  fallingSpeed);
        else
        {
            //Land                
            if (landAnimation == false)
            {
                // The first arrival frame starts the land animation and its clock; later frames
                // wait landTime (0.35 s) before leaving.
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

        // Cleared so the next entry plays the land animation again.
        landAnimation = false;

    }
}
