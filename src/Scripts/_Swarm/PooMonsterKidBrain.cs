/*
 * Runs the small enemies a parent monster releases on death, using a trimmed, melee-only state
 * machine. A static timestamp shared by all kids pairs up kid deaths for a mission check. On Kill
 * a kid returns under the parent's transform and deactivates, ready for the parent to release it
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PooMonsterKidBrain : EnemyBase
{
    /// <summary>
    /// Shared by every kid: zero means no kid death is pending; otherwise it holds the time the
    /// first of a pair died.
    /// </summary>
    public static float pooKidDeadTime = 0;

    /// <summary>
    /// Where the kid goes back to on Kill; Init points it at the kid itself, and the parent's
    /// SetPooKid overwrites it.
    /// </summary>
    public Transform bigPooMonsterTransform;

    public PooMonsterDeadState DeadState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyDamageState DamageState;
    public EnemyIdleState IdleState;
    public DecisionState decision;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);


        Name = "Poo Monster";

        bigPooMonsterTransform = transform;
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        life -= value;

        // A kid may have no UI or health bar, so both are checked before the update.
        if (enemyUI != null && enemyUI.healthBar != null)
        {
            enemyUI.healthBar.UpdateHealth(life);
        }


        if (life > 0)
        {
            base.TakeDamage(value, damageType);
        }
        else
        {

            // Death skips base.TakeDamage and goes straight to the dead state.
            stateMachine.ChangeState<PooMonsterDeadState>();
        }
    }

    public override void Kill()
    {

        // Example: one kid dies at 10.0 s, storing 10.0. If the next dies at 11.5 s, the gap of
        // 1.5 is over 1, so mission B40 is checked; at 10.6 s the gap of 0.6 checks nothing. Both
        // cases reset the value to 0 for the next pair.
        if (pooKidDeadTime == 0)
        {
            pooKidDeadTime = Time.time;
        }
        else
        {
            if (Time.time - pooKidDeadTime > 1)
            {
                GameManager.Instance.missionsLoader.CheckIfMissionIsCompleted("B40");
            }
            pooKidDeadTime = 0;
        }


        base.Kill();
        // After base.Kill the kid is parked at the parent's origin and hidden until SetPooKid
        // activates it again.
        transform.SetParent(bigPooMonsterTransform);
        transform.localPosition = Vector3.zero;
        transform.gameObject.SetActive(false);
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        dic.Add("EnemyGoToMeleeAttackPosition", 80);
        dic.Add("EnemyIdleState", 20);

        DeadState.Init(stateMachine, this, "EnemyIdleState");
        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dic);


        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<PooMonsterDeadState>(DeadState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);

    }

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
            if (stateMachine.HasBehaviour<EnemyIdleState>() && !(stateMachine.CurrentState is EnemyIdleState))
            {
                stateMachine.SetState<EnemyIdleState>();
            }
        }
    }

    /// <summary>
    /// Spawn-side selection is bypassed here, and the kid starts idle.
    /// </summary>
    protected override void SetCustomState(SpawnPoint spawnPoint)
    {
        stateMachine.SetState<EnemyIdleState>();
    }
}
