/*
 * A timed smash that lasts duration seconds and then moves to ToState, with its damage dealt when
 * the animation raises START. The hit needs only the AIHelper.CheckYAxis test between the attack
 * pivot and the player, using yDistance, with no side test. The damage goes to the player's
 * IDamageable.
 */
using UnityEngine;

[System.Serializable]
public class FinalBossDoubleSmash : State
{
    public float duration = 5f;
    public float damage = 10f;
    public float yDistance = 5f;
    public DamageType _damageType;
    public CanDamageID.ID _ownerId;
    private FinalBossBrain brain;
    private Transform pivot;
    private float timer;

    public CanDamageID.ID ownerId { get { return _ownerId; } }
    public DamageType DamageType { get { return _damageType; } }
    public float DamageValue { get { return damage; } }

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);
        ToState = toState;
        brain = enemy as FinalBossBrain;
        pivot = brain.attackPivot;
    }

    public override void DoBefore()
    {
        // Reset on every entry so each smash lasts the full duration.
        timer = 0f;
        brain.AnimatorBase.PlayAnimation("Final_boss_Double_Smash");
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;
        if (timer >= duration)
            ChangeState(ToState);
    }

    public override void DoAfter()
    {
    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.START:
                AttackAction();
                break;
        }
    }

    private void AttackAction()
    {
        PlayerBase player = brain.gameplayManager.PlayerManager.Player;
        if (AIHelper.CheckYAxis(pivot.position, player.transform.position, yDistance))
        {
            IDamageable iDamageable = player.GetComponent(typeof(IDamageable)) as IDamageable;
            if (iDamageable != null)
            {
                iDamageable.OnHit(_ownerId, damage, _damageType, 0f, null);
            }
        }
    }
}
