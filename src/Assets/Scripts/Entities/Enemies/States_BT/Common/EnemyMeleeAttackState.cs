/*
 * Runs an enemy's melee attack. On entry it plays the attack animation and resets a timer. It
 * leaves for ToState when the timer passes attackDuration or when the animation reports
 * ATTACK_END, whichever comes first. Damage is dealt only when the animation fires its ATTACK
 * event: the player must then pass a vertical check, a facing check and a distance check, and the
 * hit goes through the player's IDamageable. As an ICanDamage, the state reports its owner, damage
 * type and damage value to whatever it hits.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyMeleeAttackState : State, ICanDamage {
    /// <summary>
    /// Incremented once per landed hit and not cleared on entry, so it keeps counting across
    /// attacks unless something sets it through HitCounter.
    /// </summary>
    private int hitCounter;
    private EnemyBase enemyBase;

    private float timer;
    public float attackDuration = 1f;

    public float meleeDistance = 3.5f;
    public float damage = 10;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;
    public int HitCounter {
        get {
            return hitCounter;
        }

        set {
            hitCounter = value;
        }
    }

    public CanDamageID.ID ownerId {
        get { return _ownerId; }
    }

    public DamageType DamageType {
        get { return _damageType; }
    }

    public float DamageValue {
        get { return damage; }
    }

    public void Init(StateMachine fsm, Entity enemy, string toState) {
        Init(fsm);

        // The owner is set to Enemy here, replacing whatever value _ownerId was given in the
        // inspector.
        _ownerId = CanDamageID.ID.Enemy;

        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore() {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation("Attack");
    }

    public override void UpdateState(float deltaTime) {
        timer += deltaTime;
        // This is a fallback exit: with attackDuration 1, the state leaves on the first update
        // after one second even if ATTACK_END never arrives.
        if (timer > attackDuration) {
            ChangeState(ToState);
        }
    }

    public override void DoAfter() {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent) {
        switch (aEvent) {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;

            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    private void AttackAction() {
        PlayerBase player = enemyBase.gameplayManager.PlayerManager.Player;

        // Returns early unless AIHelper.CheckYAxis accepts the two positions with a 2.5 tolerance.
        if (!AIHelper.CheckYAxis(enemyBase.transform.position, player.transform.position, 2.5f)) {
            return;
        }

        // Only a player in front is hit. Facing right needs the player at a greater x; facing left
        // needs a smaller x. A player at exactly the same x is never hit, and neither is one when
        // Direction is any other vector.
        if (!(enemyBase.Direction == Vector3.right && player.transform.position.x > enemyBase.transform.position.x || enemyBase.Direction == Vector3.left && player.transform.position.x < enemyBase.transform.position.x)) {
            return;
        }
        float distance = AIHelper.GetDistance(enemyBase.transform.position, player.transform.position);

        if (distance > meleeDistance) {
            return;
        }

        IDamageable playerDamageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
        if (playerDamageable != null) {
            // The hit carries a zero modifier and no modifier targets, and only hits that reach an
            // IDamageable are counted.
            playerDamageable.OnHit(_ownerId, damage, _damageType, 0, null);
            hitCounter++;

            AnalyticsHelper.lastHitEnemyName = enemyBase.characterID.ToString();
        }
    }
}
