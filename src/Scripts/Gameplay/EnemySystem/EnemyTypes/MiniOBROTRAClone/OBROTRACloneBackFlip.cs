/*
 * Leaps at the player and deals damage when the ATTACK animation event fires. Entry plays the
 * special clip and keeps a reference to the player's transform. Each update then chases the
 * player's current position at moveSpeed and turns toward it. The hit goes to the player's
 * IDamageable without a distance or facing check, and the state leaves only on ATTACK_END.
 */
using System;
using UnityEngine;

[Serializable]
public class OBROTRACloneBackFlip : State, ICanDamage
{
    /// <summary>
    /// Has no default here, so it is 0 unless set elsewhere.
    /// </summary>
    public float moveSpeed;
    public float damage = 10f;

    public DamageType _damageType;
    public CanDamageID.ID _ownerId;

    private EnemyBase enemyBase;
    private Transform playerPosition;

    public CanDamageID.ID ownerId
    {
        get { return _ownerId; }
    }

    public DamageType DamageType
    {
        get { return _damageType; }
    }

    public float DamageValue
    {
        get
        {
            return damage;
        }
    }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EnemyBase;
        ToState = toState;
    }

    public override void DoBefore()
    {
        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Special Attack" });
        // A transform reference, so later reads follow the player as it moves.
        playerPosition = enemyBase.gameplayManager.PlayerManager.Player.transform;
    }

    public override void UpdateState(float deltaTime)
    {       
        AIHelper.MoveTowards(enemyBase.transform, playerPosition.position, deltaTime, moveSpeed);
        enemyBase.CheckForFlip(playerPosition.position.x);
    }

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

        // Looks up the interface on the player object each time the attack lands.
        IDamageable damageHit = player.GetComponent(typeof(IDamageable)) as IDamageable;
        if (damageHit != null)
        {
            damageHit.OnHit(_ownerId, damage, _damageType, 0);
        }
    }
}
