/*
 * Builds the shadow assassin's name-linked state machine, with a goo branch alongside the usual
 * melee loop. DecisionState gets melee approach 40, idle 20 and ChangeToGoo 40, summing to 100.
 * The goo branch runs ChangeToGoo, GooMovement and GooAttack, then names
 * EnemyGoToMeleeAttackPosition. That joins the melee loop of approach, attack and SwarmDecision,
 * which is given DecisionState and MeleeSwarmState. This class has no Init override, so it sets no
 * Name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowAssasinBrain : EnemyBase, IDamageable, EventListener
{
    public MeleeSwarmState SwarmState;

    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;

    public EnemyMeleeAttackState MeleeState;

    public EnemyIdleState IdleState;

    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public DecisionState decision;

    public FallState fallState;

    public JumpEntryState entryState;

    public ChangeToGoo meltToGoo;

    public GooMovement gooMovement;

    public GooAttack gooAttack;

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("EnemyGoToMeleeAttackPosition", 40);
        dictionary.Add("EnemyIdleState", 20);
        dictionary.Add("ChangeToGoo", 40);
        // Each goo state names the next: ChangeToGoo names GooMovement, GooMovement names
        // GooAttack, and GooAttack names the melee approach.
        meltToGoo.Init(stateMachine, this, "GooMovement");
        gooMovement.Init(stateMachine, this, "GooAttack");
        gooAttack.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        // Damage, idle and both entry states all name SwarmDecision, so each returns to the
        // decision loop.
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        fallState.Init(stateMachine, this, "SwarmDecision");
        entryState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        stateMachine.AddState<ChangeToGoo>(meltToGoo);
        stateMachine.AddState<GooMovement>(gooMovement);
        stateMachine.AddState<GooAttack>(gooAttack);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns enter FallState and left or right spawns enter JumpEntryState, without
        // checking the current state. Other sides change nothing.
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
