/*
 * Builds the clone boss's name-linked state machine. Its first state comes either from the spawn
 * side or, through SetCustomState, is idle. DecisionState gets melee approach 50, idle 20 and
 * charging 30, summing to 100. The charge path runs EnemyChargingState, OBROTRACloneRush and
 * OBROTRACloneBackFlip before naming SwarmDecision. The melee path runs approach and attack before
 * reaching the same SwarmDecision. This class has no Init override, so it sets no Name of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class OBROTRACloneBrain : EnemyBase, IDamageable
{
    public MeleeSwarmState SwarmState;

    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;

    public EnemyMeleeAttackState MeleeState;

    public EnemyIdleState IdleState;

    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public DecisionState decision;

    public FallState fallState;

    public JumpEntryState entryState;

    public EnemyChargingState chargingState;

    public OBROTRACloneRush rushState;

    public OBROTRACloneBackFlip backFlip;

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("EnemyGoToMeleeAttackPosition", 50);
        dictionary.Add("EnemyIdleState", 20);
        dictionary.Add("EnemyChargingState", 30);
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        // Unlike idle and the entry states, DamageState names DecisionState directly and skips
        // SwarmDecision.
        DamageState.Init(stateMachine, this, "DecisionState");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        fallState.Init(stateMachine, this, "SwarmDecision");
        entryState.Init(stateMachine, this, "SwarmDecision");
        // Charging, rush and back flip name one another in that order, and the back flip closes
        // the chain by naming SwarmDecision.
        chargingState.Init(stateMachine, this, "OBROTRACloneRush");
        rushState.Init(stateMachine, this, "OBROTRACloneBackFlip");
        backFlip.Init(stateMachine, this, "SwarmDecision");
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyChargingState>(chargingState);
        stateMachine.AddState<OBROTRACloneRush>(rushState);
        stateMachine.AddState<OBROTRACloneBackFlip>(backFlip);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns enter FallState and left or right spawns enter JumpEntryState, without
        // checking the current state. Other sides change nothing.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>())
            {
                stateMachine.SetState<FallState>();
            }
            return;
        }
        if (spawnPoint.SpawnSide != SpawnSides.LEFT && spawnPoint.SpawnSide != SpawnSides.RIGHT)
        {
            return;
        }
        if (stateMachine.HasBehaviour<JumpEntryState>())
        {
            stateMachine.SetState<JumpEntryState>();
        }
    }

    protected override void SetCustomState(SpawnPoint spawnPoint)
    {
        // The spawn point is ignored; this always sets EnemyIdleState.
        stateMachine.SetState<EnemyIdleState>();
    }
}
