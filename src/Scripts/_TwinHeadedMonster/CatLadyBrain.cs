/*
 * Runs a ranged enemy that fires from position, idles or charges, picked by a weighted decision.
 * Each state is initialised with the name of its successor: the ranged attack returns to
 * SwarmDecision, while the charge and swarm states return to DecisionState. The ranged state's
 * projectile pool is torn down with the enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatLadyBrain : EnemyBase, IDamageable
{

    public EnemyChargingState ChargingState;
    public CatLadyChargeState ChargeState;
    public MeleeSwarmState SwarmState;
    public EnemyRangeAttackState RangeAttackState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public EnemyDeadState DeadState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public FallState fallState;
    public DecisionState decision;
    public JumpEntryState entryState;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The pool may not exist yet, so it is destroyed only when present.
        if (RangeAttackState.projectilePool != null)
        {
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();
        }
    }

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);

        Name = "Crazy Cat Lady";

    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        // Weights totalling 100: ranged approach 40, idle 40, charge 20.
        dic.Add("EnemyGoToRangeAttackPosition", 40);
        dic.Add("EnemyIdleState", 40);
        dic.Add("EnemyChargingState", 20);

        // EnemyChargingState leads into CatLadyChargeState and then back to DecisionState. Here
        // SwarmState also goes to DecisionState rather than to a melee approach.
        ChargeState.Init(stateMachine, this, "DecisionState");
        SwarmState.Init(stateMachine, this, "DecisionState");
        RangeAttackState.Init(stateMachine, this, "SwarmDecision");
        ChargingState.Init(stateMachine, this, "CatLadyChargeState");
        GoToRangeAttack.Init(stateMachine, this, "EnemyRangeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        // A fall-in goes straight to DecisionState, while a jump-in goes to SwarmDecision.
        fallState.Init(stateMachine, this, "DecisionState");
        decision.Init(stateMachine, dic);
        entryState.Init(stateMachine, this, "SwarmDecision");

        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
        stateMachine.AddState<CatLadyChargeState>(ChargeState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<JumpEntryState>(entryState);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns fall in and side spawns jump in. The guards skip unregistered states and
        // avoid re-entering the one already running.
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
