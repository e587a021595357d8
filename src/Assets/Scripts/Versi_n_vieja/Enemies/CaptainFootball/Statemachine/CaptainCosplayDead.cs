/*
 * Death state shared by both bosses: it plays Dead, faces the right edge of the player bounds and
 * walks right at speed until reaching that edge, and calls BossDied when the state is left.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainCosplayDead : State
{
    public float speed;
    public float offset = 7f;
    private BossBase boss;
    private Vector3 dir;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        boss = enemy as BossBase;
    }

    #region State Methods
    public override void DoBefore()
    {
        boss.AnimatorBase.PlayAnimation(CaptainFootballAnimator.Dead);

        dir = UnityEngine.Vector3.right;
        boss.CheckForFlip(boss.gameplayManager.ActiveArea.PlayerBounds.max.x);
    }

    public override void UpdateState(float deltaTime)
    {
        // Once x reaches PlayerBounds.max.x the boss stops moving and stays there.
        if (boss.transform.position.x < boss.gameplayManager.ActiveArea.PlayerBounds.max.x)
        {
            AIHelper.MoveTowards(boss.transform, (boss.transform.position + dir), deltaTime, speed);
        }
    }

    public override void DoAfter()
    {
        boss.BossDied(boss);
    }
    #endregion
}
