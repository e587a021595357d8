using UnityEngine;
using System.Collections.Generic;

public class FootBallerBrain : EnemyBase
{
    
    
    public MeleeSwarmState SwarmState;
    public EnemyChargingState ChargingState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FootBallerChargeAttack chargeAttack;
    public FallState fallState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        // Assigned after base.Init, so Init and AddEnemyUI still see the Inspector value.
        Name = "FootBaller";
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
        DecisionDictionary.Add("EnemyGoToMeleeAttackPosition", 60);
        DecisionDictionary.Add("EnemyIdleState", 20);
        DecisionDictionary.Add("EnemyChargingState", 20);
        
        //Decision setup
        SwarmState.Init(stateMachine, this, "SwarmDecision");
        // A charge always leads into FootBallerChargeAttack. A hit during the charge sets
        // Interupted through EnemyBase.OnHit.
        ChargingState.Init(stateMachine, this,"FootBallerChargeAttack");
        MeleeState.Init(stateMachine, this, "SwarmDecision");   
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        chargeAttack.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, DecisionDictionary);
        fallState.Init(stateMachine, this, "SwarmDecision");

        //Adding states to State Machine
        //At the end of init, the order in which you add the states to the state machine its the same in which they are processed by the Node
        //, useful for swarm
        stateMachine.AddState<EnemyMeleeAttackState > (MeleeState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState); 
        stateMachine.AddState<MeleeSwarmState>(SwarmState); 
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<FootBallerChargeAttack>(chargeAttack);
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        
        // Added last. Most states here hand off to SwarmDecision, so leaving it out breaks those
        // transitions.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState")); // this is a custom state, YES ADD THIS ONE TOO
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
        // Top spawns fall in. Side spawns head straight for melee range.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<EnemyGoToMeleeAttackPosition>() && !(stateMachine.CurrentState is EnemyGoToMeleeAttackPosition))
            {
                stateMachine.SetState<EnemyGoToMeleeAttackPosition>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
