/*
 * Builds the assassin boss's name-linked state machine and chooses its entry state from the spawn
 * side. The melee path runs EliteAssasinGoToAttack, then EliteAssasinAttack, then SwarmDecision,
 * which is given DecisionState and MeleeSwarmState. DecisionState holds two names with the numbers
 * 80 and 20. Falling, jump entry, damage and idle all name SwarmDecision, so each of them rejoins
 * the same loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class EliteAssasinBrain : EnemyBase, IDamageable
{
    public MeleeSwarmState SwarmState;

    public EliteAssasinGoToAttack GoToMeleeAttack;

    public EliteAssasinAttack MeleeState;

    public EnemyIdleState IdleState;

    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public DecisionState decision;

    public FallState fallState;

    public JumpEntryState entryState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Illuminati Assassin";
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        // EliteAssasinGoToAttack gets 80 and EnemyIdleState gets 20, for a total of 100.
        dictionary.Add("EliteAssasinGoToAttack", 80);
        dictionary.Add("EnemyIdleState", 20);
        SwarmState.Init(stateMachine, this, "EliteAssasinGoToAttack");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EliteAssasinAttack");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        // Both entry states name SwarmDecision rather than a movement state.
        fallState.Init(stateMachine, this, "SwarmDecision");
        entryState.Init(stateMachine, this, "SwarmDecision");
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EliteAssasinGoToAttack>(GoToMeleeAttack);
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EliteAssasinAttack>(MeleeState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns start in FallState and left or right spawns start in JumpEntryState. Other
        // sides leave the state untouched. Neither branch checks the current state, so an entry
        // state that is already active is set again.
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
}
