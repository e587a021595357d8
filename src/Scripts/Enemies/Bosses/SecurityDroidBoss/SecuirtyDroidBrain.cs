/*
 * Sets up the security droid boss as undamageable and builds its name-linked state machine around
 * SecurityDroidWalk. The walk state is given two names, SecurityDroidMalfunction and
 * DecisionState. DecisionState holds walking at 20 and charging at 80, out of 100. Charging names
 * the hover state. Hover, malfunction, damage, falling and jump entry all name SecurityDroidWalk,
 * so every path returns to walking. SetInitialState starts a top spawn falling and a side spawn
 * jumping in.
 */
using System.Collections.Generic;
using UnityEngine;

public class SecuirtyDroidBrain : EnemyBase, IDamageable
{
    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public FallState fallState;

    public JumpEntryState entryState;

    public DecisionState decision;

    public EnemyIdleState idleState;

    public SecurityDroidWalk droidWalk;

    public SecurityDroidMalfunction malfunctionState;

    public EnemyChargingState chargingState;

    public SecurityDroidHoverState hoverState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Security Droid";
        // Assigned after base.Init, so this value overrides whatever the base setup gave
        // CanBeDamaged.
        CanBeDamaged = false;
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("SecurityDroidWalk", 20);
        dictionary.Add("EnemyChargingState", 80);
        malfunctionState.Init(stateMachine, this, "SecurityDroidWalk");
        hoverState.Init(stateMachine, this, "SecurityDroidWalk");
        // The walk state is the only one here whose Init takes two names.
        droidWalk.Init(stateMachine, this, "SecurityDroidMalfunction", "DecisionState");
        chargingState.Init(stateMachine, this, "SecurityDroidHoverState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SecurityDroidWalk");
        // The idle state names itself, and it is also the name DeadState receives.
        idleState.Init(stateMachine, this, "EnemyIdleState");
        fallState.Init(stateMachine, this, "SecurityDroidWalk");
        entryState.Init(stateMachine, this, "SecurityDroidWalk");
        decision.Init(stateMachine, dictionary);
        stateMachine.AddState<SecurityDroidHoverState>(hoverState);
        stateMachine.AddState<SecurityDroidWalk>(droidWalk);
        stateMachine.AddState<SecurityDroidMalfunction>(malfunctionState);
        stateMachine.AddState<EnemyIdleState>(idleState);
        stateMachine.AddState<EnemyChargingState>(chargingState);
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<DecisionState>(decision);
        // Both names given to SwarmDecision are SecurityDroidWalk.
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "SecurityDroidWalk", "SecurityDroidWalk"));
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns enter FallState and left or right spawns enter JumpEntryState, without
        // checking the current state. Other sides leave it as it is.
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
