/*
 * Runs a melee enemy that can turn invisible behind a block and, when killed while active,
 * releases two smaller kid enemies. TakeDamage does its own health accounting. Hits land only when
 * the block is visible or the player's transformation is on, a low-health hit can divert into the
 * block state, and zero health goes to the custom dead state. Kill detaches and starts the kids
 * before the base kill runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class PooMonsterBrain : EnemyBase
{
    public static float pooKidDeadTime = 0;


    /// <summary>
    /// Kids released on Kill; either one may be left null and is then skipped.
    /// </summary>
    public PooMonsterKidBrain leftPooKid;
    public PooMonsterKidBrain rightPooKid;

    public PooMonsterDeadState DeadState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyBlockState BlockState;
    public EnemyDamageState DamageState;
    public EnemyIdleState IdleState;
    public DecisionState decision;
    public FallState fallState;
    public PooMonsterIntro introState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);

        Name = "Poo Monster";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {
        // Damage lands if the block is not invisible or the transformation is on; otherwise only
        // the block effect animates and life is unchanged.
        if (!BlockState.IsInvisible || PlayerManager.IsTransformationOn)
        {
            life -= value;

            enemyUI.healthBar.UpdateHealth(life);

            if (life > 0)
            {
                // Example: life 30 takes a hit of 15, leaving 15; with LowHealth 20 and
                // LowHealthBehaviorCounter above 0, the monster blocks instead of running the base
                // damage handling. If it is already blocking, the state does not change.
                if (life < BlockState.LowHealth && BlockState.LowHealthBehaviorCounter > 0)
                {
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
                // At zero or below, the monster goes straight to PooMonsterDeadState and
                // base.TakeDamage is not called.
                stateMachine.ChangeState<PooMonsterDeadState>();
            }




        }
        else
        {
            BlockState.blockEffect.SetTrigger("Block");
        }
    }


    public override void Kill()
    {

        // isActiveAndEnabled is false for a disabled component or an inactive object, so killing
        // one of those releases no kids.
        if (isActiveAndEnabled)
        {
            SetPooKid(leftPooKid);
            SetPooKid(rightPooKid);
        }


        base.Kill();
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
        BlockState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        fallState.Init(stateMachine, this, "DecisionState");
        decision.Init(stateMachine, dic);
        introState.Init(stateMachine, this, "SwarmDecision");

        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        // The same dead-state instance is registered under both EnemyDeadState and
        // PooMonsterDeadState, so either key reaches it.
        stateMachine.AddState<PooMonsterDeadState>(DeadState);
        stateMachine.AddState<EnemyBlockState>(BlockState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<PooMonsterIntro>(introState);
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
            if (stateMachine.HasBehaviour<PooMonsterIntro>() && !(stateMachine.CurrentState is PooMonsterIntro))
            {
                stateMachine.SetState<PooMonsterIntro>();
            }
        }


    }

    private void SetPooKid(PooMonsterKidBrain kid)
    {
        if (kid != null)
        {
            kid.gameObject.SetActive(true);
            // Init runs with no spawn point and points the kid's bigPooMonsterTransform at the kid
            // itself. The assignment below must therefore follow it, so that the kid reparents to
            // this monster when it dies.
            kid.Init(gameplayManager, null);
            // Detaching lets the kid move on its own once this monster is gone.
            kid.transform.SetParent(null);
            kid.isActive = true;
            kid.AnimatorBase.PlayAnimation("Birth");
            kid.bigPooMonsterTransform = transform;
            CheckForFlip(gameplayManager.PlayerManager.Player.transform.position.x);
            // Registers the kid on the swarm manager's aggro list, the same list other enemies are
            // added to.
            gameplayManager.SwarmManager.AddEnemyOnAgroList(kid);
        }


    }
}
