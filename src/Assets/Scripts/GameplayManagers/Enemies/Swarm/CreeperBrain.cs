using UnityEngine;

/// <summary>
/// This enemy has no decision or swarm-decision states. It cycles between idle, moving to explode
/// and exploding.
/// </summary>
public class CreeperBrain  : EnemyBase
{

    
    public CreeperGoToExplode GoToExplodeState;
    public CreeperExplosion ExplosionState;
    public CreeperIdle IdleState;
    public FallState fallState;
    

    protected override void CreateStateMachine()
    {

        //REFERS TO EnemyBase.cs INIT 
      
        //Creating and Init StateMachine
        stateMachine = new StateMachine();

        //Decision setup
        IdleState.Init(stateMachine, this, "CreeperGoToExplode");
        GoToExplodeState.Init(stateMachine, this, "CreeperIdle");
        ExplosionState.Init(stateMachine, this, "CreeperGoToExplode");
        fallState.Init(stateMachine, this, "CreeperGoToExplode");

        //Adding states to State Machine
        stateMachine.AddState<CreeperIdle>(IdleState);
        stateMachine.AddState<CreeperGoToExplode>(GoToExplodeState);
        stateMachine.AddState<CreeperExplosion>(ExplosionState);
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
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<CreeperGoToExplode>() && !(stateMachine.CurrentState is CreeperGoToExplode))
            {
                stateMachine.SetState<CreeperGoToExplode>();
            }
        }
    }


    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);
        // Assigned after base.Init, so the chicken check in AddEnemyUI sees the Inspector value.
        Name = "Cosplay Creeper";
    }

    /// <summary>
    /// Later all objects are gonna be equipped with StateMachine
    /// on this case Creeper behvaiour explodes if you just hit him
    /// so this is throwing what we know he should be doing 
    /// on every other behaviour we just wait for him to get into the DamageState
    /// </summary>
    public override void TakeDamage(float value, DamageType damageType)
    {
        // Any hit reaching here explodes the creeper, even when CanBeDamaged is false. Life is not
        // reduced, so the bar shows the unchanged value, and the base death path, counters and
        // event never run.
        if (enemyUI != null)
        {
            enemyUI.healthBar.UpdateHealth(life);
        }
        Explode();
    }

    /// <summary>
    /// Having an access point in case we want a behaviour that takes in account 
    /// the state of the object when its attacked, on the end its the same as setting the state to
    /// ExplosionState.
    /// 
    /// You can access it by the specialized state reference or with SetState/ChangeState ...., See other behaviours 
    /// </summary>
    public void Explode()
    {
        stateMachine.ChangeState<CreeperExplosion>();
    }

    /// <summary>
    /// Editor-only view of the explosion radius, centred 5 units above the creeper.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere( new Vector2(transform.position.x, transform.position.y+5f),  ExplosionState.radius);
    }
}
