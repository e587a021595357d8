/*
 * Runs an enemy's ranged attack. Like the melee state, it leaves for ToState after attackDuration
 * seconds or on ATTACK_END. When the animation fires ATTACK, it takes a projectile from
 * projectilePool and throws it from shootPoint in the enemy's facing direction. The pool receives
 * this state's damage once, in Init.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyRangeAttackState : State {
    private EnemyBase enemyBase;
    private float timer;

    public float attackDuration = 1.5f;
    public EnemyThrowablePool projectilePool;
    public Transform shootPoint;
    public int damage;

    public void Init(StateMachine fsm, Entity enemy, string toState) {
        Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;
        // Damage reaches the projectiles only through this call, so the int value at Init time is
        // the one the pool gets.
        if (projectilePool != null) {
            projectilePool.InitProjectiles(enemyBase.gameplayManager, damage);
        }
    }

    public override void DoBefore() {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation("Range Attack");
    }

    public override void UpdateState(float deltaTime) {
        timer += deltaTime;
        if (timer > attackDuration) {
            ChangeState(ToState);
        }
    }

    public override void DoAfter() {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent) {
        switch (aEvent) {
            case AnimationEvents.ATTACK:
                RangeAttack();
                break;

            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    private void RangeAttack() {
        ThrowingWeapon t = projectilePool.GetProjectile();
        AnalyticsHelper.lastHitEnemyName = enemyBase.characterID.ToString();
        t.ThrowWeapon(enemyBase.Direction, shootPoint.position, enemyBase.transform.position);
    }
}
