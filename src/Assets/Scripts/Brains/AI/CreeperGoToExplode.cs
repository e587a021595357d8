/*
 * Walks the creeper toward the player in the fixed-step update, turning to face the player every
 * step, and passes to ToState once it is within explodeDistance. Init sets up the fuse with the
 * player's transform. The fuse is lit the first time the creeper is inside the player area while
 * the fuse is not already burning.
 */
using UnityEngine;

[System.Serializable]
public class CreeperGoToExplode : State 
{
    public float explodeDistance;
    public float fastBurnFuseDistance;
    public float speed;
    public CreeperFuse fuse;

    private CreeperBrain enemyBase;
    private Transform playerTransform;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as CreeperBrain;
        ToState = toState;

        fuse.Init(enemyBase,enemyBase.gameplayManager.PlayerManager.Player.transform);
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation("Walk");
        // Body colliders are switched on at entry, while the creeper is walking; null entries are
        // skipped.
        foreach (Collider2D col in enemyBase.Colliders)
        {
            if (col != null)
                col.enabled = true;
        }
    }

    public override void FixedUpdateState()
    {
        if (!fuse.FuseIsActive && AIHelper.IsInsidePlayerArea(enemyBase.transform, enemyBase.gameplayManager.ActiveArea.PlayerBounds))
        {
            fuse.StartBurning();
        }

        playerTransform = enemyBase.gameplayManager.PlayerManager.Player.transform;
        float d = AIHelper.GetDistance(enemyBase.transform.position, playerTransform.position);
        if (d > explodeDistance)
        {
            AIHelper.MoveTowards(enemyBase.transform, playerTransform.position, Time.deltaTime, speed);
        }
        else
        {
            ChangeState(ToState);
        }

        enemyBase.CheckForFlip(playerTransform.position.x);
    }

    public override void UpdateState(float deltaTime)
    {
    }

    public override void DoAfter()
    {
    }
}
