/*
 * A pass-through state that, on entry, picks NormalState when the enemy's SwarmStatus is SWARM.off
 * and SwarmState for any other value. It has no per-frame or exit logic. Unlike the Init-based
 * states, it receives its machine through the constructor.
 */
using System;
using UnityEngine;

public class SwarmDecision : State
{
    private EnemyBase EnemyBase;

    private String NormalState;
    private String SwarmState;

    public SwarmDecision(StateMachine fsm, EnemyBase enemy, String normalState, String swarmState) : base(fsm)
    {
        this.EnemyBase = enemy;

        this.NormalState = normalState;
        this.SwarmState = swarmState;
    }

    public override void DoBefore()
    {
        if (this.EnemyBase.SwarmStatus == SWARM.off)
        {
            ChangeState(NormalState);
        }
        else
        {
            ChangeState(SwarmState);
        }
    }

    public override void UpdateState(float deltaTime)
    {

    }

    public override void DoAfter()
    {

    }
}
