using UnityEngine;

/// <summary>
/// This enemy has no attack or decision states. It alternates between riding and stopping.
/// </summary>
public class SecurityGuardBrain : EnemyBase
{
    public SecurityGuardRide RideState;
    public SecurityGuardStop StopState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public EnemyDeadState DeadState;
    public FallState fallState;
    
    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Security Guard";
    }

    /// <summary>
    /// This sets all the states on the state machine
    /// Always make sure to keep this order:
    /// At the end of init, the order in which you add states to the state machine is the same in which they 
    /// are processed by the state machine, useful for swarm which takes the last state as a fallback state
    /// 
    /// NOTICE AT THE END OF INIT, WE HAVE  THE SWARM STATE INSTEAD OF AN ATTACK STATE BECAUSE SECURITY GUARD, 
    /// DOES NOT HAVE ATTACK STATES
    /// </summary>
    protected override void CreateStateMachine()
    {
        //REFERS TO EnemyBase.cs INIT 
        
        //Creating and Init StateMachine
        stateMachine = new StateMachine();

        //Decision setup
        StopState.Init(stateMachine, this, "SecurityGuardRide");
        // Ride and Stop hand off to each other, which forms the main loop. Damage, idle and fall
        // all return to Ride.
        RideState.Init(stateMachine, this, "SecurityGuardStop");
        DamageState.Init(stateMachine, this, "SecurityGuardRide");
        IdleState.Init(stateMachine, this, "SecurityGuardRide");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        fallState.Init(stateMachine, this, "SecurityGuardRide");

        //Adding states to State Machine
        stateMachine.AddState<SecurityGuardRide>(RideState); 
        stateMachine.AddState<SecurityGuardStop>(StopState); 
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDeadState>(DeadState); 
        stateMachine.AddState<FallState>(fallState);
        // Both SwarmDecision targets are SecurityGuardRide, because no DecisionState or
        // MeleeSwarmState is registered here.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "SecurityGuardRide", "SecurityGuardRide")); // this is a custom state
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
            // Side spawns start idle and then move on to riding.
            if (stateMachine.HasBehaviour<EnemyIdleState>() && !(stateMachine.CurrentState is EnemyIdleState))
            {
                stateMachine.SetState<EnemyIdleState>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
