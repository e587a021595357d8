/*
 * Plays a ranged attack clip and, on the ATTACK animation event, opens the shoot collider that
 * deals the damage. The state returns to ToState on ATTACK_END or after attackDuration seconds,
 * whichever comes first.
 */
using System;
using UnityEngine;

[Serializable]
public class MasterChefRangeAttack : State
{
    public float attackDuration = 1.5f;   
    public int damage;

    public MasterChefShootCollider shoot;

    private MasterChefBrain _enemyBase;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        _enemyBase = enemy as MasterChefBrain;
        ToState = toState;
    }

    public override void DoBefore()
    {
        timer = 0;     
        _enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Range Attack" });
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

    private void RangeAttack()
    {
        // The shoot collider closes itself after its short window, so this call only opens it.
        shoot.EnableCollider();
    }

}
