/*
 * Sets up the camera bot boss. Init wires its damage collider and throwable damager, gathers its
 * child colliders and marks it undamageable. CreateStateMachine links its states by name into a
 * loop: movement names CameraBotDrop, drop names CameraBotVunerable, vulnerable names
 * CameraBotPop, and pop names CameraBotMovement again. Falling joins the loop through
 * CameraBotMovement and damage joins it through CameraBotVunerable. SetInitialState starts a top
 * spawn in the fall state and a side spawn in movement.
 */
using UnityEngine;

public class CameraBotBrain : EnemyBase, EventListener
{
    public CameraBotDamage damageCollider;

    public CameraBotThrowableDamage throwableDamager;

    public EnemyDeadState DeadState;

    public EnemyDamageState DamageState;

    public EnemyIdleState idleState;

    public CameraBotMovement hoverState;

    public CameraBotDrop dropState;

    public CameraBotVunerable vunerableState;

    public CameraBotPop jumpUpState;

    public CameraBotFallState fallState;

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        damageCollider.Init();
        base.Init(gamePlayManager, spawnPoint);
        // Collects every Collider2D under this object, including inactive ones because of the true
        // argument. It replaces whatever colliders held after base.Init.
        colliders = base.GetComponentsInChildren<Collider2D>(true);
        throwableDamager.Init(this);
        Name = "Camera Bot";
        // Assigned after base.Init, so this value wins over any value the base setup gives
        // CanBeDamaged.
        CanBeDamaged = false;
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        hoverState.Init(stateMachine, this, "CameraBotDrop");
        dropState.Init(stateMachine, this, "CameraBotVunerable");
        vunerableState.Init(stateMachine, this, "CameraBotPop");
        jumpUpState.Init(stateMachine, this, "CameraBotMovement");
        fallState.Init(stateMachine, this, "CameraBotMovement");
        idleState.Init(stateMachine, this, "EnemyIdleState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "CameraBotVunerable");
        stateMachine.AddState<CameraBotMovement>(hoverState);
        stateMachine.AddState<CameraBotDrop>(dropState);
        stateMachine.AddState<CameraBotVunerable>(vunerableState);
        stateMachine.AddState<CameraBotPop>(jumpUpState);
        stateMachine.AddState<CameraBotFallState>(fallState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<EnemyIdleState>(idleState);
        // Both names given to this SwarmDecision are CameraBotPop. No DecisionState is registered
        // in this machine.
        stateMachine.AddState(new SwarmDecision(stateMachine, this, "CameraBotPop", "CameraBotPop"));
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<CameraBotFallState>())
            {
                // Unlike the side branch, this sets CameraBotFallState without checking whether it
                // is already current.
                stateMachine.SetState<CameraBotFallState>();
            }
            return;
        }
        if (spawnPoint.SpawnSide != SpawnSides.LEFT && spawnPoint.SpawnSide != SpawnSides.RIGHT)
        {
            return;
        }
        if (stateMachine.HasBehaviour<CameraBotMovement>())
        {
            if (!(stateMachine.CurrentState is CameraBotMovement))
            {
                stateMachine.SetState<CameraBotMovement>();
            }
        }
    }
}
