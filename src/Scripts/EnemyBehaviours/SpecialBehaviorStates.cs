/*
 * Serialized set of special enemy states that are initialised, registered in an enemy's state
 * machine and entered according to the damage type of a hit. AddStatesToStateMachine must run
 * before ChangeState, because ChangeState finds states by the types registered there. Damage types
 * without a case leave the current state unchanged.
 */
using System;

[Serializable]
public class SpecialBehaviorStates
{
    public TurnDwarfState TurnDwarfState;

    public DwarfBehaviourState DwarfBehaviorState;

    public DwarfDeathState DwarfState;

    public StunState StunState;

    public EnemyElectrifiedState ElectrifiedState;

    public RaptureState RaptureState;

    public ThawedState ThawedState;

    public FistedState FistedState;

    public EnemyKnockBack KnockBackState;

    private EnemyBase enemy;

    public void AddStatesToStateMachine(StateMachine stateMachine, EnemyBase enemyBase)
    {
        ElectrifiedState.Init(stateMachine, enemyBase, "EnemyKnockBack");
        TurnDwarfState.Init(stateMachine, enemyBase, "DwarfBehaviourState");
        StunState.Init(stateMachine, enemyBase, "SwarmDecision");
            DwarfState.Init(stateMachine, enemyBase, "EnemyIdleState");
        KnockBackState.Init(stateMachine, enemyBase, "SwarmDecision");
        ThawedState.Init(stateMachine, enemyBase, "SwarmDecision");
        RaptureState.Init(stateMachine, enemyBase, "EnemyDeadState");
        FistedState.Init(stateMachine, enemyBase, "EnemyDeadState");
        DwarfBehaviorState.Init(stateMachine, enemyBase, "DwarfDeathState");
        // Each state is registered under its own type, so ChangeState<T> later finds it by that
        // type; DwarfDeathState comes from the DwarfState field.
        stateMachine.AddState<EnemyElectrifiedState>(ElectrifiedState);
        stateMachine.AddState<TurnDwarfState>(TurnDwarfState);
        stateMachine.AddState<StunState>(StunState);
        stateMachine.AddState<DwarfDeathState>(DwarfState);
        stateMachine.AddState<ThawedState>(ThawedState);
        stateMachine.AddState<RaptureState>(RaptureState);
        stateMachine.AddState<FistedState>(FistedState);
        stateMachine.AddState<DwarfBehaviourState>(DwarfBehaviorState);
        stateMachine.AddState<EnemyKnockBack>(KnockBackState);
        enemy = enemyBase;
    }

    public void ChangeState(StateMachine stateMachine, DamageType damageType,EnemyBase enemyBase)
    {
        switch (damageType)
        {
            case DamageType.ELECTRICITY:
                stateMachine.ChangeState<EnemyElectrifiedState>();
                break;
            case DamageType.DWARF:
                stateMachine.ChangeState<TurnDwarfState>();
                break;
            case DamageType.RAPTURE:
                stateMachine.ChangeState<RaptureState>();
                break;
            // Thawed is entered only when it is not already current, so repeated thaw hits cause
            // no further change into it.
            case DamageType.THAWED:
                if (!(stateMachine.CurrentState is ThawedState))
                {
                    stateMachine.ChangeState<ThawedState>();
                }
                break;
            case DamageType.STUN:
                // Stun applies only when the machine has a StunState behaviour; the other cases
                // change state without such a check.
                if (stateMachine.HasBehaviour<StunState>())
                {
                    stateMachine.ChangeState<StunState>();
                }
                break;
            // Explosions and pushes both knock the enemy back.
            case DamageType.EXPLOSION:
            case DamageType.PUSH:
                stateMachine.ChangeState<EnemyKnockBack>();
                break;
            case DamageType.JETFISTER:
                stateMachine.ChangeState<FistedState>();
                break;
            default:
                break;
        }
    }
}
