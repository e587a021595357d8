using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Thug namespace vars, contains all states 
/// that behaviour brains need to have, Attack, swarm , Idle, death , fall , jump entry , decision, damage
/// Make sure to call addstate and init from state machine base.CreateStateMachine() for all
/// states in use for this character.
/// </summary>

public class ThugBrain  : EnemyBase, IDamageable
{
    

    /// <summary>
    /// ThugBrain has no Init override, so Name keeps its Inspector value.
    /// </summary>
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;
    public JumpEntryState entryState;


    /// <summary>
    /// This sets all the states on the state machine
    /// Always make sure to keep this order:
    /// At the end of init, the order in which you add states to the state machine is the same in which they 
    /// are processed by the state machine, useful for swarm which takes the last state as a fallback state
    /// </summary>
    protected override void CreateStateMachine()
    {
        //REFERS TO EnemyBase.cs INIT 
        
        //Creating and Init StateMachine
        stateMachine = new StateMachine();
        
        //Decision Dictionary
        //This is the dictionary at decision state where certain actions have a percent to happen, use it accordingly
        //add the state name as a string to work
        Dictionary<string, int> DecisionDictionary = new Dictionary<string, int>();
        // These weights add up to 100.
        DecisionDictionary.Add("EnemyGoToMeleeAttackPosition", 80);
        DecisionDictionary.Add("EnemyIdleState", 20);
        
        //Decision setup
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, DecisionDictionary);
        fallState.Init(stateMachine, this, "SwarmDecision");
        entryState.Init(stateMachine, this, "SwarmDecision");

        //Adding states to State Machine
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        // Side spawns enter through JumpEntryState, which then hands off to SwarmDecision.
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState")); // this is a custom state
        stateMachine.AddState<DecisionState>(decision);
    }

    /// <summary>
    /// Sets the initial State for the enemy
    /// If you keep getting -X on animator it means there is no state on the enemy State Machine or you are 
    /// trying to set a state in which the behavior did not call AddState of that State
    /// 
    ///  THESE STOP ANIMATION ERROR  PROBLEMS AS WELL
    /// 
    /// </summary>
    /// <param name="spawnPoint"></param>
    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // There is no CurrentState guard here, so SetState runs even when that state is already
        // current.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>())
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<JumpEntryState>())
            { 
                stateMachine.SetState<JumpEntryState>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
