using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ranged swarm enemy. It falls in from the top, or walks to a range position when spawned at the
/// sides.
/// </summary>
public class AssasinBrain : EnemyBase, IDamageable, EventListener
{

    public FallState FallState;
    public MeleeSwarmState SwarmState;
    public EnemyRangeAttackState RangeAttackState;
    public EnemyGoToRangeAttackPosition GoToRangeAttack;
    public EnemyDeadState DeadState;
    public EnemyIdleState IdleState;
    public EnemyDamageState DamageState;
    public DecisionState decision;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        // Name is set after base.Init, so anything Init reads from Name, such as the chicken check
        // in AddEnemyUI, sees the Inspector value.
        Name = "Illuminati Assassin";
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        //Pool must be destroyed uppon destroying the gameplay scene 
        if (RangeAttackState.projectilePool != null)
        {
            // The projectile pool is destroyed together with this enemy.
            RangeAttackState.projectilePool.DestroyPoolAndProjectiles();
        }
    }

    /// <summary>
    /// Instead of just resurrecting the object, assasin first does a FallState, otherwise his units would just appear around the scene
    /// and most likely they would look weird...
    /// </summary>
    public override void Resurrect()
    {
        // Unlike the base version, this re-enters through FallState and leaves isResurected as it
        // was. enemyUI and its health bar must exist, since neither is null-checked.
        if (stateMachine != null)
        {
            //Reset the enemy's vars after the its status and move it into position
            life = initialLife;
            IsInvulnerable = false;

            transform.SetParent(parentPoint);
            transform.localPosition = initialPosition;

            enemyUI.healthBar.UpdateHealth(life);

            isActive = false;
            enemyUI.ActivateUI(true);
            stateMachine.ChangeState<FallState>(); 
        }
    }

    /// <summary>
    /// This sets all the states on the state machine
    /// Always make sure to keep this order:
    /// At the end of init, the order in which you add states to the state machine is the same in which they 
    /// are processed by the state machine, useful for swarm which takes the last state as a fallback state
    /// </summary>
    protected override void CreateStateMachine()
    {
        //REFERS TO EnemyBase.cs INIT 
        
        //Creating and Init StateMachine
        stateMachine = new StateMachine();

        //Decision setup
        Dictionary<string, int> DecisionDictionary = new Dictionary<string, int>();
        // Keys must equal the registered state type names. The numbers are the weights that
        // DecisionState reads.
        DecisionDictionary.Add("EnemyIdleState", 30);
        DecisionDictionary.Add("EnemyGoToRangeAttackPosition", 80);
        
        //Decision setup
        FallState.Init(stateMachine, this, "EnemyGoToRangeAttackPosition");
        // The third argument names the state this one hands off to, by type name, and must match a
        // state added below.
        SwarmState.Init(stateMachine, this, "DecisionState");
        RangeAttackState.Init(stateMachine, this, "SwarmDecision");
        GoToRangeAttack.Init(stateMachine, this, "EnemyRangeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, DecisionDictionary);

        //Adding states to State Machine
        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyRangeAttackState>(RangeAttackState);
        stateMachine.AddState<FallState>(FallState); 
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyGoToRangeAttackPosition>(GoToRangeAttack);
        // SwarmDecision is not an Inspector field. It is built here, with DecisionState and
        // MeleeSwarmState as its two targets.
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState")); // this is a custom state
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
        // Only TOP, LEFT and RIGHT are handled, and any other side leaves the state machine as
        // created. The CurrentState checks stop a state being entered again while it is current.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>() && !(stateMachine.CurrentState is FallState))
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<EnemyGoToRangeAttackPosition>() && !(stateMachine.CurrentState is EnemyGoToRangeAttackPosition))
            {
                stateMachine.SetState<EnemyGoToRangeAttackPosition>();
            }
        }
        //END STOP ANIMATION ERROR THING
    }
}
