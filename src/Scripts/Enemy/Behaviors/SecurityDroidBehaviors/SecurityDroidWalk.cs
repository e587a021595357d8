/*
 * The droid's walking phase. Init links the block collider, and entry makes the droid immune to
 * damage, activates the collider and plays Walk. For duration seconds each update faces the player
 * and steps toward it until within attackDistance. When time runs out, a random roll chooses
 * between ToState and decisionState. Leaving resets the timer, makes the droid damageable again
 * and turns the collider off. The ICanDamage members expose damage settings; this state itself
 * deals no hit.
 */
using UnityEngine;
using System;

[Serializable]
public class SecurityDroidWalk : State, ICanDamage
{
    public SecurityDroidCollider blockCollider;
    EnemyBase enemyBase;
    float timer;
    Transform playerTransform;
    public float duration = 10f;
    public float moveSpeed = 6;
    public float attackDistance = 1f;
    string decisionState;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;
    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public DamageType DamageType { get { return _damageType; } }
    public float damage = 10;
    public float DamageValue { get { return damage; }}
    [Range(0,100)]
    public float malfunctionPercentage = 80;
    public void Init(StateMachine fsm, Entity enemy, string toState,string decisionState)
    {
        base.Init(fsm);
        enemyBase = enemy as EnemyBase;
        ToState = toState;
        this.decisionState = decisionState;
        blockCollider.Init(enemyBase);
        foreach (Collider2D collider in enemyBase.Colliders)
        {
            if (collider != null && collider.enabled == false)
            {
                collider.enabled = false;
            }
        }
    }

    public override void DoBefore()
    {
        enemyBase.CanBeDamaged = false;
        blockCollider.Activate();
        enemyBase.AnimatorBase.PlayAnimation("Walk");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer < duration)
        {
            playerTransform = enemyBase.gameplayManager.PlayerManager.Player.transform;
            float distance = AIHelper.GetDistance(enemyBase.transform.position, playerTransform.position);
            if (distance > attackDistance)
            {
                AIHelper.MoveTowards(enemyBase.transform, playerTransform.position, Time.deltaTime, moveSpeed);
            }
            enemyBase.CheckForFlip(playerTransform.position.x);
        }
        else
        {
            // Random.Range with int arguments returns 0 to 99, so malfunctionPercentage 80 sends
            // the 80 values 0–79 to ToState and the other 20 to decisionState.
            float random = UnityEngine.Random.Range(0, 100);
            if (random < malfunctionPercentage)
            {
                ChangeState(ToState);
            }
            else
            {
                ChangeState(decisionState);
            }
        }
    }

    public override void DoAfter()
    {
        timer = 0;
        enemyBase.CanBeDamaged = true;
        blockCollider.Deactivate();
    }
}
