using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Internet Troll brain class on which we control all the state of the enemy
/// </summary>
public class InternetTrollbrain : EnemyBase
{
    public TrollTypeWriting typeWritingState;
    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public InternetTrollMeleeAttack MeleeState;
    public EnemyBlockState BlockState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        Name = "Internet Troll";
    }

    public override void TakeDamage(float value, DamageType damageType)
    {       
        // CanBeDamaged is ignored here. While BlockState reports invisible, hits only play the
        // block flash, unless transformation mode is on.
        if (!BlockState.IsInvisible || PlayerManager.IsTransformationOn)
        {
            life -= value;
            // Any accepted hit interrupts the typing.
            if (stateMachine.CurrentState is TrollTypeWriting)
            {
                typeWritingState.interupted = true;
            }

            // The bar is updated here, before deciding between a block and the base handling.
            if (enemyUI != null)
            {
                enemyUI.healthBar.UpdateHealth(life);
            }

            if (life > 0)
            {
                // Below BlockState.LowHealth, and while LowHealthBehaviorCounter is above 0, a hit
                // becomes a block in place of the base reaction. If already blocking, the state
                // does not change.
                if (life < BlockState.LowHealth && BlockState.LowHealthBehaviorCounter > 0)
                { 
                    //allow jump frmo other state to block if 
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
                // Deaths always go through the base, so the counters and the death event still
                // run.
                base.TakeDamage(value, damageType);
            }
        }
        else
        {
            BlockState.blockEffect.SetTrigger("Block"); //just a giant flash on the enemy if invisible
        }
    }

    protected override void CreateStateMachine()
    {
        //REFERS TO EnemyBase.cs INIT 

        //Creating and Init StateMachine
        stateMachine = new StateMachine();

        //Decision Dictionary
        //This is the dictionary at decision state where certain actions have a percent to happen, use it accordingly
        //add the state name as a string to work
        Dictionary<string, int> DecisionDictionary = new Dictionary<string, int>();
        // These weights add up to 100.
        DecisionDictionary.Add("EnemyGoToMeleeAttackPosition", 55);
        DecisionDictionary.Add("EnemyIdleState", 20);
        DecisionDictionary.Add("TrollTypeWriting", 25);

        //Decision setup
        SwarmState.Init(stateMachine, this, "SwarmDecision");
        typeWritingState.Init(stateMachine, this, "EnemyIdleState");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "InternetTrollMeleeAttack");
        // After blocking, the troll goes back to closing in for melee.
        BlockState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, DecisionDictionary);
        fallState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        
        //Adding states to State Machine
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<TrollTypeWriting>(typeWritingState); 
        stateMachine.AddState<InternetTrollMeleeAttack>(MeleeState);
        stateMachine.AddState<EnemyBlockState>(BlockState); 
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState")); // this is a custom state
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<DecisionState>(decision);
    }

    /// <summary>
    /// Sets the initial State for the enemy
    /// 
    /// If you keep getting -X on animator it means there is no state on the enemy State Machine or you are 
    /// trying to set a state in which the behavior did not call AddState of that State
    /// 
    ///  THESE STOP ANIMATION ERROR  PROBLEMS AS WELL
    /// </summary>
    /// <param name="spawnPoint"></param>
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
            // Side spawns start idle, not walking to melee.
            if (stateMachine.HasBehaviour<EnemyIdleState>() && !(stateMachine.CurrentState is EnemyIdleState))
            {
                stateMachine.SetState<EnemyIdleState>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
