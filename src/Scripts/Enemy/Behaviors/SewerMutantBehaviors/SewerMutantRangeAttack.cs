/*
 * A ranged strike that needs only vertical alignment. Entry clears the timer and plays Range
 * Attack, the ATTACK animation event applies damage, and either ATTACK_END or passing
 * attackDuration moves to ToState. The hit reaches the player at any horizontal distance as long
 * as AIHelper.CheckYAxis passes with 2.5. It goes through the player's IDamageable with this
 * state's owner id and damage type.
 */
using UnityEngine;
using System;
[Serializable]
public class SewerMutantRangeAttack : State, ICanDamage
{

    EnemyBase enemyBase;
    float timer;
    public float attackDuration=1.5f;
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
        enemyBase.AnimatorBase.PlayAnimation("Range Attack");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        // Acts as a time limit alongside ATTACK_END: with 1.5, the state ends on the first update
        // past 1.5 s if the event hasn't fired.
        if (timer>attackDuration)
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
                RangeAttack();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    void RangeAttack()
    {
        if (AIHelper.CheckYAxis(enemyBase.transform.position, enemyBase.gameplayManager.PlayerManager.Player.transform.position, 2.5f))
        {
            IDamageable damageable = enemyBase.gameplayManager.PlayerManager.Player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (damageable != null)
            {
                damageable.OnHit(_ownerId, damage, _damageType);
            }
        }
    }
}
