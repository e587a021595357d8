/*
 * Holds an enemy in its charge clip for idleTime seconds while it keeps turning toward the player,
 * then moves to ToState. The ball pool is set up in Init with the player bounds. The ATTACK
 * animation event hands the pool the direction the enemy faces at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class FootBallerChargeAttack : State
{
    public float idleTime = 1f;

    public FootBallerBallPool ballPool;

    private EnemyBase enemyBase;
    private float _timer;   

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;

        ballPool.Init(enemyBase.gameplayManager.ActiveArea.PlayerBounds);
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Charge" });
        _timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;        

        // Turning every frame keeps Direction current for when the ATTACK event fires.
        enemyBase.CheckForFlip(enemyBase.gameplayManager.PlayerManager.Player.transform.position.x);

        if (_timer > idleTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        if (aEvent == AnimationEvents.ATTACK)
        {
            ballPool.SetDirection(enemyBase.Direction);
        }
    }
}
