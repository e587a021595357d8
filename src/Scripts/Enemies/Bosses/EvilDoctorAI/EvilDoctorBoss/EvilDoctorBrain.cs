/*
 * Runs the evil doctor boss. It uses a name-linked state machine, a limited low-health teleport,
 * projectile cleanup and a timed mission check on death. TakeDamage ignores hits while
 * TeleportState reports IsTeleporting and lowers life itself. It then either forces
 * EvilDoctorTeleport while behaviorRate allows, or passes a zero-amount hit to the base class.
 * DecisionState gets idle, melee approach and ranged approach with 30, 35 and 35, summing to 100.
 * Kill compares the time of death with TeleportState.teleportAppearTime to decide whether mission
 * B36 is checked.
 */
using System.Collections.Generic;
using UnityEngine;

public class EvilDoctorBrain : EnemyBase, IDamageable
{
    /// <summary>
    /// Life threshold below which a surviving hit triggers the teleport. It is compared with the
    /// float life value.
    /// </summary>
    public int lowHealth;

    /// <summary>
    /// Object switched on when the low-health teleport fires. If the reference is null, that step
    /// is skipped.
    /// </summary>
    public FloorTrap vialScript;

    public EvilDoctorTeleport TeleportState;

    public MeleeSwarmState SwarmState;

    public EnemyGoToRangeAttackPosition GoToRangeAttack;

    public EnemyRangeAttackState RangeAttackState;

    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;

    public EnemyMeleeAttackState MeleeState;

    public EnemyIdleState IdleState;

    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public DecisionState decision;

    public FallState fallState;

    public TeleportIntro teleportInto;

    /// <summary>
    /// Number of low-health teleports left. Each trigger subtracts 1, so the default of 1 allows a
    /// single teleport. At 0 or below, every hit goes to the base handling.
    /// </summary>
    public int behaviorRate = 1;

    /// <summary>
    /// Filled in Init from a CircleCollider2D on this same object.
    /// </summary>
    public CircleCollider2D feetCollider { get; private set; }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (RangeAttackState.projectilePool != null)
        {
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();
        }
    }

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        feetCollider = GetComponent<CircleCollider2D>();
        Name = "Evil Doctor";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // A hit during a teleport is dropped whole: life, the health bar and the base handling are
        // all left untouched.
        if (TeleportState.IsTeleporting)
        {
            return;
        }
        life -= value;
        if (enemyUI != null)
        {
            enemyUI.healthBar.UpdateHealth(life);
        }
        if (life > 0f)
        {
            // Example: with lowHealth 40, behaviorRate 1 and life 60, a hit of 25 leaves life at
            // 35. That is above 0 and below 40, so the teleport starts and behaviorRate drops to
            // 0. A later hit taking life to 25 then goes to the base handling.
            if (life < lowHealth && behaviorRate > 0)
            {
                if (vialScript != null)
                {
                    vialScript.gameObject.SetActive(true);
                }
                stateMachine.ChangeState<EvilDoctorTeleport>();
                behaviorRate--;
            }
            else
            {
                // The base call receives 0 as the amount, since the loss was already taken off
                // life above.
                base.TakeDamage(0f, damageType);
            }
        }
        else
        {
            base.TakeDamage(0f, damageType);
        }
    }

    public override void Kill()
    {
        base.Kill();
        // The mission check runs only when death comes less than 2 seconds after the teleport
        // state's recorded teleportAppearTime.
        if (Time.time - TeleportState.teleportAppearTime < 2f)
        {
            PrefabMonoSingleton<GameManager>.Instance.missionsLoader.CheckIfMissionIsCompleted("B36");
        }
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        dictionary.Add("EnemyIdleState", 30);
        dictionary.Add("EnemyGoToMeleeAttackPosition", 35);
        dictionary.Add("EnemyGoToRangeAttackPosition", 35);
        // The teleport and both entry states name the move to range position.
        TeleportState.Init(stateMachine, this, "EnemyGoToRangeAttackPosition");
        SwarmState.Init(stateMachine, this, "DecisionState");
        GoToRangeAttack.Init(stateMachine, this, "EnemyRangeAttackState");
        RangeAttackState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dictionary);
        fallState.Init(stateMachine, this, "EnemyGoToRangeAttackPosition");
        teleportInto.Init(stateMachine, this, "EnemyGoToRangeAttackPosition");
        stateMachine.AddState<TeleportIntro>(teleportInto);
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
        stateMachine.AddState<EvilDoctorTeleport>(TeleportState);
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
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
        if (stateMachine.HasBehaviour<TeleportIntro>() && !(stateMachine.CurrentState is TeleportIntro))
        {
            stateMachine.SetState<TeleportIntro>();
        }
    }
}
