/*
 * Runs an enemy with melee, ranged and charge attacks chosen by a weighted decision, where the
 * charge leads into a tentacle grab. Every state is initialised with the name of the state that
 * follows it. The spawn side picks between falling in and a dedicated entry, and both of these
 * lead straight to walking into melee range.
 */
using UnityEngine;
using System.Collections.Generic;

public class SewerMutantBrain : EnemyBase, IDamageable
{
    public EnemyChargingState ChargingState;
    public SewerMutantTentacleGrab GrabState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public SewerMutantRangeAttack RangeAttackState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyDamageState DamageState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public DecisionState Decision;
    public FallState fallState;
    public SewerMutantEntry mutantEntry;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);

        Name = "Sewer Mutant";
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        // Weights keyed by state name, totalling 100: idle 30, melee approach 30, ranged approach
        // 20, charge 20.
        dic.Add("EnemyIdleState", 30);
        dic.Add("EnemyGoToMeleeAttackPosition", 30);
        dic.Add("EnemyGoToRangeAttackPosition", 20);
        dic.Add("EnemyChargingState", 20);

        // Chains: charge, then grab, then SwarmDecision; ranged approach, then ranged attack, then
        // DecisionState; melee approach, then melee attack, then DecisionState. Damage and idle
        // both go to SwarmDecision.
        GrabState.Init(stateMachine, this, "SwarmDecision");
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        RangeAttackState.Init(stateMachine, this, "DecisionState");
        ChargingState.Init(stateMachine, this, "SewerMutantTentacleGrab");
        MeleeState.Init(stateMachine, this, "DecisionState");
        GoToRangeAttack.Init(stateMachine, this, "SewerMutantRangeAttack");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        Decision.Init(stateMachine, dic);
        fallState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        mutantEntry.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");


        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<SewerMutantRangeAttack>(RangeAttackState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<SewerMutantTentacleGrab>(GrabState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        // Unlike the other swarm enemies here, this SwarmDecision's first candidate is the melee
        // approach rather than DecisionState.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "EnemyGoToMeleeAttackPosition", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(Decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<SewerMutantEntry>(mutantEntry);

    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns fall in, side spawns run SewerMutantEntry, and other sides keep the current
        // state. Each guard skips an unregistered state and does not restart the one already
        // running.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if(stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<SewerMutantEntry>() && !(stateMachine.CurrentState is SewerMutantEntry))
            {
                stateMachine.SetState<SewerMutantEntry>();
            }
        }


    }
}
