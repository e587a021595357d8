/*
 * Drives the mutated chicken boss through a name-linked state machine and clears its ranged
 * projectiles on destroy. DecisionState gets four names (egg laying, idle, charging and moving to
 * range position) with the numbers 20, 20, 20 and 40, which sum to 100. The charge path goes from
 * EnemyChargingState to EvilChickenCharge. The ranged path goes from EnemyGoToRangeAttackPosition
 * to EnemyRangeAttackState. Both paths, like egg laying, damage and idle, name SwarmDecision to
 * rejoin the loop. Side spawns enter through MutatedChickenIntro, which names the range attack
 * state directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvilChickenBrain : EnemyBase, IDamageable
{
    public EnemyChargingState ChargingState;

    public EvilChickenCharge ChargeState;

    public EvilChickenLayEgg DropEggState;

    public MeleeSwarmState SwarmState;

    public EnemyRangeAttackState RangeAttackState;

    public EnemyGoToRangeAttackPosition GoToRangeAttack;

    public EnemyDeadState DeadState;

    public EnemyIdleState IdleState;

    public EnemyDamageState DamageState;

    public DecisionState decision;

    public FallState fallState;

    public MutatedChickenIntro introState;

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The projectile pool is a field of the range attack state. It is torn down after the base
        // teardown, and a null pool is skipped.
        if (RangeAttackState.projectilePool != null)
        {
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();
        }
    }

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Mutated Chicken";
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("EvilChickenLayEgg", 20);
        dictionary.Add("EnemyIdleState", 20);
        dictionary.Add("EnemyChargingState", 20);
        dictionary.Add("EnemyGoToRangeAttackPosition", 40);
        ChargeState.Init(stateMachine, this, "SwarmDecision");
        DropEggState.Init(stateMachine, this, "SwarmDecision");
        // Here MeleeSwarmState names DecisionState directly instead of a movement state.
        SwarmState.Init(stateMachine, this, "DecisionState");
        RangeAttackState.Init(stateMachine, this, "SwarmDecision");
        ChargingState.Init(stateMachine, this, "EvilChickenCharge");
        GoToRangeAttack.Init(stateMachine, this, "EnemyRangeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        // A top spawn's fall names the move to range position, while the side intro skips straight
        // to the range attack.
        fallState.Init(stateMachine, this, "EnemyGoToRangeAttackPosition");
        introState.Init(stateMachine, this, "EnemyRangeAttackState");
        stateMachine.AddState<EvilChickenCharge>(ChargeState);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EvilChickenLayEgg>(DropEggState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MutatedChickenIntro>(introState);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            // Top spawns enter FallState and left or right spawns enter MutatedChickenIntro, each
            // only if registered and not already current. Other sides change nothing.
            if (stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
            return;
        }
        if (spawnPoint.SpawnSide != SpawnSides.LEFT && spawnPoint.SpawnSide != SpawnSides.RIGHT)
        {
            return;
        }
        if (stateMachine.HasBehaviour<MutatedChickenIntro>() && !(stateMachine.CurrentState is MutatedChickenIntro))
        {
            stateMachine.SetState<MutatedChickenIntro>();
        }
    }
}
