/*
 * Melee attack state. Entering plays "Attack"; the animation's ATTACK event runs one hit check and
 * its ATTACK_END event returns to ToState, while attackDuration also ends the state by time. A hit
 * needs the player within yDistance vertically, on the side the enemy faces and within
 * meleeDistance. Each hit is counted and noted for analytics.
 */
using UnityEngine;

[System.Serializable]
public class InternetTrollMeleeAttack : State
{
    public float attackDuration = 1;
    public float meleeDistance = 3.5f;
    public float yDistance = 3.5f;
    public float damage = 10;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    private int hitCounter;
    private EnemyBase enemyBase;
    private float timer;

    #region Accesors
    /// <summary>
    /// Counts landed hits; this state never resets it, so the count runs across attacks until
    /// outside code sets it.
    /// </summary>
    public int HitCounter
    {
        get
        {
            return this.hitCounter;
        }
        set
        {
            this.hitCounter = value;
        }
    }

    public CanDamageID.ID ownerId
    {
        get
        {
            return this._ownerId;
        }
    }

    public DamageType DamageType
    {
        get
        {
            return this._damageType;
        }
    }

    public float DamageValue
    {
        get
        {
            return damage;
        }
    }
    #endregion

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        // Overrides any inspector value, so this attack always reports its owner as Enemy.
        this._ownerId = CanDamageID.ID.Enemy;
        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    //Entering State
    public override void DoBefore()
    {
        timer = 0;
        enemyBase.AnimatorBase.PlayAnimation("Attack");
    }

    //Update State
    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;

        // The timer sums deltaTime since entry, so with attackDuration 1 the state ends on the
        // first frame past one second.
        if (timer > attackDuration)
        {
            ChangeState(ToState);
        }
    }

    //Leaving State
    public override void DoAfter()
    {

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

    private void AttackAction()
    {
        PlayerBase player = enemyBase.gameplayManager.PlayerManager.Player;

        // The vertical check comes first, so a player out of range vertically is never hit,
        // whatever the horizontal distance.
        if (!AIHelper.CheckYAxis(enemyBase.transform.position, player.transform.position, yDistance))
            return;

        // Direction must equal right or left; with any other Direction no hit happens.
        if ((enemyBase.Direction == Vector3.right && player.transform.position.x > enemyBase.transform.position.x) || (enemyBase.Direction == Vector3.left && player.transform.position.x < enemyBase.transform.position.x))
        {
            float distance = AIHelper.GetDistance(enemyBase.transform.position, player.transform.position);

            if (distance <= meleeDistance)
            {
                var damageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
                if (damageable != null)
                {
                    damageable.OnHit(this._ownerId, damage, _damageType, 0, null);
                    hitCounter++;
                    // Records the character ID as text for analytics after every landed hit.
                    AnalyticsHelper.lastHitEnemyName = enemyBase.characterID.ToString();
                }
            }
        }
    }
}
