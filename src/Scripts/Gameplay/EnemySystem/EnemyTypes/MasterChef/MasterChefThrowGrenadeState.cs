/*
 * Throws one grenade from a pool when the player is within throwDistance. Entry checks the
 * distance, and beyond it the state passes straight to ToState. Otherwise it plays the grenade
 * clip if the enemy is active. The ATTACK animation event throws a grenade from shootPoint in the
 * facing direction, and the state ends on ATTACK_END or after attackDuration seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class MasterChefThrowGrenadeState : State
{
    public float attackDuration = 1.4f;
    public float throwDistance = 15f;

    public MasterChefGrenadePool grenadesPool;    
    public Transform shootPoint;

    private MasterChefBrain _enemyBase;
    private float _timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        _enemyBase = enemy as MasterChefBrain;
        ToState = toState;

        grenadesPool.Init(_enemyBase.gameplayManager);
    }

    public override void DoBefore()
    {
        Vector3 enemyPos = _enemyBase.transform.position;
        Vector3 playerPos = _enemyBase.gameplayManager.PlayerManager.Player.transform.position;

        float dist = AIHelper.GetDistance(enemyPos, playerPos);

        // Example: with throwDistance at 15, a player 16 units away skips the throw and a player
        // exactly 15 units away gets it.
        if(dist > throwDistance)
        {
            ChangeState(ToState);
        }
        else
        {
            // If the enemy is inactive no clip is requested, but the timer still ends the state.
            if (_enemyBase.isActive)
            {
                _enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Grenade" });
            }

            _timer = 0;
        }       
    }

    public override void UpdateState(float deltaTime)
    {
        _timer += deltaTime;
        if (_timer > attackDuration)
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
                SpecialAttack();
                break;
            case AnimationEvents.ATTACK_END:
                ChangeState(ToState);
                break;
        }
    }

    public void SpecialAttack()
    {
        grenadesPool.ThrowGrenade(_enemyBase.Direction, shootPoint.position, _enemyBase.transform.position);
    }
}
