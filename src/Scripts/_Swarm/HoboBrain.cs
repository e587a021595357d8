/*
 * Defines an enemy whose behaviour is a state machine of shared enemy states, each initialised
 * with the name of the state it hands over to. The spawn side picks the entry state: falling in
 * from the top or jumping in from the sides. A hit taken while riding raises a static knock-off
 * event and a mission check before the normal damage handling runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class HoboBrain : EnemyBase, IDamageable
{
    public delegate void JousterDelegate();

    /// <summary>
    /// Static, so every subscriber hears a knock-off from any instance; it is raised only from
    /// TakeDamage.
    /// </summary>
    public static event JousterDelegate Event_JousterKnockedOff;


    public EnemyChargingState ChargingState;
    public HoboRideState HoboRideState;
    public MeleeSwarmState SwarmState;
    public GoOutOfTheScreen GoOutState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyDeadState DeadState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;
    public JumpEntryState intro;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Hobo Jouster";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // The ride check runs before base.TakeDamage, so it sees the state the enemy was in when
        // hit, not any state the base handling may switch to.
        if (stateMachine.CurrentState is HoboRideState)
        {

            if (Event_JousterKnockedOff != null)
            {
                Event_JousterKnockedOff();
            }

            gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("B37");

        }
        base.TakeDamage(value, damageType);
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        // Weights for DecisionState keyed by state name: 30 for charging, 70 for walking to melee,
        // totalling 100.
        dic.Add("EnemyChargingState", 30);
        dic.Add("EnemyGoToMeleeAttackPosition", 70);

        // Each target string spells the type name of a state registered below. Riding returns to
        // SwarmDecision, while a charge goes off screen and then back to riding, so every charge
        // leads into a new ride.
        HoboRideState.Init(stateMachine, this, "SwarmDecision");
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        GoOutState.Init(stateMachine, this, "HoboRideState");
        ChargingState.Init(stateMachine, this, "GoOutOfTheScreen");
        MeleeState.Init(stateMachine, this, "DecisionState");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dic);
        fallState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        intro.Init(stateMachine, this, "SwarmDecision");

        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<HoboRideState>(HoboRideState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<GoOutOfTheScreen>(GoOutState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        // SwarmDecision is built here rather than held in a field, and it is given two candidate
        // names, DecisionState and MeleeSwarmState.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<JumpEntryState>(intro);

    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns fall in, side spawns jump in, and any other side leaves the current state as
        // it is. The guards skip states that are not registered and avoid re-entering one already
        // running.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<JumpEntryState>() && !(stateMachine.CurrentState is JumpEntryState))
            {
                stateMachine.SetState<JumpEntryState>();
            }
        }


    }
}
