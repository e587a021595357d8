/*
 * Melee attack state of the anime boss, which is also the damage source for its hit. On entry it
 * plays the normal or fast animation depending on BubbleIsOn. The ATTACK event deals the hit, and
 * either ATTACK_END or the time limit returns to the walk state. Once specialAttackTimer passes
 * specialAttackTime, the time limit sends the boss to the decision state instead. A bubble is used
 * up by the next attack action.
 */
using System;
using UnityEngine;

[Serializable]
public class CaptainAnimeAttack : State, ICanDamage
{
    #region ICanDamage
    public CanDamageID.ID _ownerId;
    public DamageType _damageType;
    public float _damageValue = 5;

    public DamageType DamageType
    {
        get
        {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return _ownerId;
        }
    }

    public float DamageValue
    {
        get
        {
            return _damageValue;
        }
    }
    #endregion
    /// <summary>
    /// Seconds of accumulated attack time needed before the time limit picks the decision state.
    /// </summary>
    public float specialAttackTime;

    private const float slowAttackDuration = 2.5f;
    private const float fastAttackDuration = 1.2f;
    private CaptainSailorMoon boss;
    private string decisionState;
    private float attackTimer = 0;
    /// <summary>
    /// Not reset in DoAfter, so it sums time over several attack visits. With specialAttackTime 6
    /// and full 2.5 second slow attacks it reads 2.5, then 5.0, then 7.5, so the third visit goes
    /// to the decision state and the timer restarts from 0.
    /// </summary>
    private float specialAttackTimer = 0;

    public void Init(StateMachine fsm, Entity enemy, string toState, string decisionState)
    {
        base.Init(fsm, toState);
        boss = enemy as CaptainSailorMoon;
        this.decisionState = decisionState;
    }

    public override void DoBefore()
    {
        if (!boss.BlowBubbleState.BubbleIsOn)
        {
            boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.Attack);
        }
        else
        {
            boss.AnimatorBase.PlayAnimation(CaptainAnimeAnimator.FastAttack);
        }
    }

    public override void UpdateState(float deltaTime)
    {
        attackTimer += deltaTime;
        specialAttackTimer += deltaTime;

        if (!boss.BlowBubbleState.BubbleIsOn)
        {
            if (attackTimer > slowAttackDuration)
            {
                if (specialAttackTimer > specialAttackTime)
                {
                    ChangeState(decisionState);
                    specialAttackTimer = 0;
                }
                else
                {
                    ChangeState(ToState);
                }

            }
        }
        else
        {
            // While the bubble is on, the time limit is 1.2 seconds instead of 2.5.
            if (attackTimer > fastAttackDuration)
            {
                if (specialAttackTimer > specialAttackTime)
                {
                    ChangeState(decisionState);
                    specialAttackTimer = 0;
                }
                else
                {
                    ChangeState(ToState);
                }
            }
        }
    }

    public override void DoAfter()
    {
        // Resetting here gives each visit its full time window.
        attackTimer = 0;
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.ATTACK:
                AttackAction();
                break;
            case AnimationEvents.ATTACK_END:
                // This path skips the special check, so only a visit that reaches its time limit
                // can lead to the decision state.
                ChangeState(ToState);
                break;
        }
    }

    private void AttackAction()
    {
        PlayerBase player = boss.gameplayManager.PlayerManager.Player;
        if (player != null)
        {
            if(boss.BlowBubbleState.BubbleIsOn)
            {
                // The bubble is used up on the attack action even if the player turns out to be
                // out of reach.
                _damageType = global::DamageType.DOUBLE_DAMAGE;
                boss.BlowBubbleState.BubbleIsOn = false;
            }
            else
            {
                _damageType = global::DamageType.NORMAL;
            }
            // Only hits a player in front of the boss: to the right when facing right, to the left
            // when facing left; any other Direction value never hits.
            if ((boss.Direction == Vector3.right && player.transform.position.x > boss.transform.position.x) || (boss.Direction == Vector3.left && player.transform.position.x < boss.transform.position.x))
            {
                // The y-axis check reuses the 2.5 of slowAttackDuration as its value.
                if (AIHelper.CheckYAxis(player.transform.position, boss.transform.position, slowAttackDuration))
                {
                    float distance = AIHelper.GetDistance(boss.transform.position, player.transform.position);
                    // Reach is taken from the go-to-attack state's attackDistance.
                    if (distance <= boss.GoToAttackState.attackDistance)
                    {
                        IDamageable damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
                        if (damageable != null)
                        {
                            damageable.OnHit(_ownerId, _damageValue, _damageType);
                        }
                    }
                }
            }
        }
    }
}
