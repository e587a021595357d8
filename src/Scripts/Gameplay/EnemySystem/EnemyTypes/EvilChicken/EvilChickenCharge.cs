/*
 * Fires one projectile from a pool while the enemy plays its ranged clip. The ATTACK animation
 * event takes a projectile and throws it from shootPoint in the direction the enemy faces. The
 * state returns to ToState on ATTACK_END or after 1.5 seconds. The pool is set up once in Init
 * with the gameplay manager and this state's damage, but only if a pool is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class EvilChickenCharge : State
{
    public int damage = 5;

    public EnemyThrowablePool specialProjectilePool;

    public Transform shootPoint;

    /// <summary>
    /// Fallback exit time in seconds.
    /// </summary>
    private float attackDelay = 1.5f;
    private EvilChickenBrain enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EvilChickenBrain;
        ToState = toState;

        if (specialProjectilePool != null)
        {
            specialProjectilePool.InitProjectiles(enemyBase.gameplayManager, damage);
        }

    }

    public override void DoBefore()
    {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Range Attack" });
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > attackDelay)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                RangeAttackSpecial();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    public void RangeAttackSpecial()
    {
        // Passes the facing direction, the spawn point and the enemy's own position to the
        // projectile.
        ThrowingWeapon newItem = specialProjectilePool.GetProjectile();
        newItem.ThrowWeapon(enemyBase.Direction, shootPoint.position, enemyBase.transform.position);
    }
}
