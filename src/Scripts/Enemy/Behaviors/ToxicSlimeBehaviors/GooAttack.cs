/*
 * A close-range slime strike. Entry clears the timer and plays Goo Attack, and the ATTACK
 * animation event tries a hit. ATTACK_END, or passing attackDuration, moves to ToState. Leaving
 * makes the enemy damageable again.
 */
using UnityEngine;
using System;
[Serializable]
public class GooAttack : State, ICanDamage
{
    EnemyBase enemyBase;
    float timer;
    public float attackDuration = 1f;
    public float meleeDistance = 3.5f;
    public float damage = 10;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public DamageType DamageType { get { return _damageType; } }
    public float DamageValue { get { return damage; } }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation("Goo Attack");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer > attackDuration)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        enemyBase.CanBeDamaged = true;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    /// <summary>
    /// The hit lands only if three checks pass in order: CheckYAxis with 2.5, the player on the
    /// side the enemy faces, and a distance of at most meleeDistance.
    /// </summary>
    void AttackAction()
    {
        PlayerBase player = enemyBase.gameplayManager.PlayerManager.Player;
        if (AIHelper.CheckYAxis(enemyBase.transform.position, player.transform.position, 2.5f))
        {
            // An enemy facing right at x 2 with the player at x 4.5 passes; the same player behind
            // a left-facing enemy fails at any distance.
            if ((enemyBase.Direction == Vector3.right && player.transform.position.x > enemyBase.transform.position.x) ||
                (enemyBase.Direction == Vector3.left && player.transform.position.x < enemyBase.transform.position.x))
            {
                float distance = AIHelper.GetDistance(enemyBase.transform.position, player.transform.position);
                // The check is inclusive, so with meleeDistance 3.5 a player exactly 3.5 away is
                // hit.
                if (distance <= meleeDistance)
                {
                    IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
                    if (damageable != null)
                    {
                        damageable.OnHit(_ownerId, damage, _damageType);
                        // Set only when a hit is actually sent.
                        AnalyticsHelper.lastHitEnemyName = enemyBase.characterID.ToString();
                    }
                }
            }
        }
    }
}
