/*
 * Runs the ape boss as a state machine whose states are linked by name strings, and adds its own
 * damage rule on top of EnemyBase. CreateStateMachine initialises each state with the type name of
 * another registered state, gives DecisionState three names whose numbers sum to 100, and
 * registers every state by type. TakeDamage does one of three things: it swallows a hit while the
 * block state reports IsInvisible, diverts into the block state once life drops under its
 * LowHealth threshold, or hands the hit to the base class. SetInitialState picks the entry state
 * from the spawn side. Resurrect clears the low-health timestamp.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApeBrain : EnemyBase
{
    public EnemyChargingState ChargingState;

    public ApeChargeState ChargeState;

    public MeleeSwarmState SwarmState;

    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;

    public EnemyMeleeAttackState MeleeState;

    public EnemyBlockState BlockState;

    public EnemyDamageState DamageState;

    public EnemyIdleState IdleState;

    public EnemyDeadState DeadState;

    public DecisionState decision;

    public FallState fallState;

    public JumpEntryState apeIntro;

    /// <summary>
    /// Time.time of the first hit that pushed life under the block state's LowHealth threshold. A
    /// value of 0 means no such hit has been recorded yet, and Resurrect puts it back to 0.
    /// </summary>
    private float startCharging;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Makeup Monkey";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // While the block state reports IsInvisible and the player isn't transformed, a hit only
        // fires the Block animation trigger. The early return leaves life and the health bar
        // unchanged.
        if (BlockState.IsInvisible && !PlayerManager.IsTransformationOn)
        {
            BlockState.blockEffect.SetTrigger("Block");
            return;
        }
        life -= value;
        enemyUI.healthBar.UpdateHealth(life);
        if (life > 0f)
        {
            // Example: with LowHealth 30 and LowHealthBehaviorCounter above 0, a hit taking life
            // from 100 to 25 lands here, because 25 is above 0 and below 30.
            if (life < BlockState.LowHealth && BlockState.LowHealthBehaviorCounter > 0)
            {
                // Only the first low-health hit stamps the time; later ones find it already set
                // and keep it.
                if (startCharging == 0f)
                {
                    startCharging = Time.time;
                }
                // Checking the current state keeps repeated low-health hits from re-entering the
                // block state on every hit.
                if (!(stateMachine.CurrentState is EnemyBlockState))
                {
                    stateMachine.ChangeState<EnemyBlockState>();
                }
            }
            else
            {
                base.TakeDamage(value, damageType);
            }
        }
        else
        {
            // Life at or below 0 always goes to the base handling, whatever the low-health
            // threshold says.
            base.TakeDamage(value, damageType);
        }
    }

    public override void Resurrect()
    {
        base.Resurrect();
        startCharging = 0f;
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        // Each key is the type name of a state registered below. The values 40, 20 and 40 sum to
        // 100.
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("EnemyGoToMeleeAttackPosition", 40);
        dictionary.Add("EnemyIdleState", 20);
        dictionary.Add("EnemyChargingState", 40);
        ChargeState.Init(stateMachine, this, "EnemyIdleState");
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        ChargingState.Init(stateMachine, this, "ApeChargeState");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        BlockState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        fallState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        apeIntro.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<ApeChargeState>(ChargeState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyChargingState>(ChargingState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyBlockState>(BlockState);
        // SwarmDecision is built here instead of being taken from a field. It is given
        // DecisionState and MeleeSwarmState, and MeleeState, DamageState and IdleState above all
        // name it.
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<JumpEntryState>(apeIntro);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // TOP spawns enter FallState and LEFT or RIGHT spawns enter JumpEntryState. Each branch
        // first checks that the state is registered and not already current. Any other side leaves
        // the state machine as it is.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>())
            {
                if (!(stateMachine.CurrentState is FallState))
                {
                    stateMachine.SetState<FallState>();
                }
            }
            return;
        }
        if (spawnPoint.SpawnSide != SpawnSides.LEFT && spawnPoint.SpawnSide != SpawnSides.RIGHT)
        {
            return;
        }
        if (stateMachine.HasBehaviour<JumpEntryState>())
        {
            if (!(stateMachine.CurrentState is JumpEntryState))
            {
                stateMachine.SetState<JumpEntryState>();
            }
        }
    }
}
