using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ranged enemy that chooses between a range attack and throwing grenades.
/// </summary>
public class MasterChefBrain  : EnemyBase, IDamageable
{
    public MasterChefThrowGrenadeState ThrowGrenadeState;
    public MeleeSwarmState SwarmState;
    public MasterChefRangeAttack MasterChefRangeAttackState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public DecisionState decision;
    public FallState fallState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public EnemyDeadState DeadState;


    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Master Chef";
        // Runs after base.Init, so the shooter is set up only once the state machine exists. Name
        // is likewise set after AddEnemyUI has run.
        MasterChefRangeAttackState.shoot.Init(this);
    }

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
        DecisionDictionary.Add("EnemyGoToRangeAttackPosition", 40);
        DecisionDictionary.Add("EnemyIdleState", 30);
        DecisionDictionary.Add("MasterChefThrowGrenadeState", 30);
        
        //Decision setup
        ThrowGrenadeState.Init(stateMachine, this, "SwarmDecision");
        SwarmState.Init(stateMachine, this, "SwarmDecision");
        MasterChefRangeAttackState.Init(stateMachine, this, "SwarmDecision");
        // Reaching the range position leads to MasterChefRangeAttack. Both attacks return to
        // SwarmDecision.
        GoToRangeAttack.Init(stateMachine, this, "MasterChefRangeAttack");
        decision.Init(stateMachine, DecisionDictionary);
        fallState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        
        //Adding states to State Machine
        stateMachine.AddState<MasterChefRangeAttack>(MasterChefRangeAttackState);
        stateMachine.AddState<MasterChefThrowGrenadeState>(ThrowGrenadeState); 
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        // Built here, not assigned in the Inspector. Most states here hand off to it, so it must
        // stay registered.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState")); // this is a custom state
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);

    }

    /// <summary>
    /// Sets the initial State for the enemy
    /// 
    /// If you keep getting -X on animator it means there is no state on the enemy State Machine or you are 
    /// trying to set a state in which the behavior did not call AddState of that State
    /// 
    ///  THESE STOP ANIMATION ERROR  PROBLEMS AS WELL
    /// </summary>
    /// <param name="spawnPoint"></param>
    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            // Side spawns start idle, not walking to a range position.
            if (stateMachine.HasBehaviour<EnemyIdleState>() && !(stateMachine.CurrentState is EnemyIdleState))
            {
                stateMachine.SetState<EnemyIdleState>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
