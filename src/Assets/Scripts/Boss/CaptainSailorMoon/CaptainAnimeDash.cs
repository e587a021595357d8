/*
 * Boss state that dashes to a point beside the player and then moves on. DoBefore sets the target
 * once, offSet units from the player on the side the boss comes from. UpdateState moves the boss
 * toward that target each frame and changes to the target state once it is within offSet of it.
 */
using UnityEngine;

[System.Serializable]
public class CaptainAnimeDash : State
{
    public float moveSpeed;
    public float offSet = 2;

    private CaptainSailorMoon boss;
    private Vector3 targetPosition;

    public void Init(StateMachine fsm, Entity entity, string toState)
    {
        base.Init(fsm, toState);

        boss = entity as CaptainSailorMoon;
    }

    public override void DoBefore()
    {
        if (boss.AnimatorBase != null)
        {
            boss.AnimatorBase.PlayAnimation("Dash");
        }

        // The target is taken only on entry, so the boss does not follow the player during the
        // dash.
        SetTargetPosition();

    }

    public override void UpdateState(float deltaTime)
    {
        float distance = AIHelper.GetDistance((Vector2)boss.transform.position, (Vector2)targetPosition);

        // offSet serves both to place the target and as the arrival distance.
        if (distance > offSet)
        {
            AIHelper.MoveTowards(boss.transform, targetPosition, deltaTime, moveSpeed);
            boss.CheckForFlip(targetPosition.x);
        }
        else
        {
            ChangeState(ToState);
        }

    }

    public override void DoAfter()
    {

    }

    private void SetTargetPosition()
    {
        var playerPos = boss.gameplayManager.PlayerManager.Player.transform.position;

        // Example: a boss at x 10, a player at x 4 and offSet 2 give a target at x 6, on the near
        // side between them.
        if (boss.transform.position.x > playerPos.x)
        {
            targetPosition = new Vector3(playerPos.x + offSet, playerPos.y, playerPos.z);
        }
        else
        {
            targetPosition = new Vector3(playerPos.x - offSet, playerPos.y, playerPos.z);
        }

    }
}
