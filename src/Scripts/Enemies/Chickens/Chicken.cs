/*
 * Runs an ambient chicken that moves between random points and idles, dies on any player bullet
 * and updates mission progress. Start calls Init with null. Init builds the state machine, picks a
 * random spawn point and registers the chicken with the swarm manager once. OnHit passes only
 * player bullets on to TakeDamage, which switches to the dead state and runs the mission checks.
 */
using System;
using UnityEngine;

public class Chicken : CharacterEntity, IDamageable
{
    public bool isGolden;

    public ChickenGoToARandomPointState GoToRandomPointState;

    public ChickenIdleState IdleState;

    public ChichenDeadState DeadState;

    private bool canBeDamaged = true;

    /// <summary>
    /// Always reports 0 life.
    /// </summary>
    public float LifeValue => 0f;

    public bool CanBeDamaged
    {
        get;
        set;
    }

    protected new void Start()
    {
        Init(null);
    }

    public virtual void Init(SpawnPoint spawnPoint)
    {
        CreateStateMachine();
        spawnPoint = gameplayManager.CameraManager.SpawnPoints.GetRandomPointBasedOnLevelSetup();
        // The Contains check keeps the chicken from entering ActiveEntities twice. With no
        // SwarmManager the step is skipped.
        if (gameplayManager.SwarmManager != null && !gameplayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            gameplayManager.SwarmManager.ActiveEntities.Add(this);
        }
    }

    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        // Any source other than PLAYER_BULLET is ignored, along with the modifier arguments.
        if (ID == CanDamageID.ID.PLAYER_BULLET)
        {
            TakeDamage(DamageValue, DamageType);
        }
    }

    public void TakeDamage(float value, DamageType damageType)
    {
        // The damage amount is not used: any hit switches straight to the dead state.
        stateMachine.ChangeState<ChichenDeadState>();
        MissionLoader missionsLoader = gameplayManager.GameManager.missionsLoader;
        if (isGolden)
        {
            missionsLoader.CheckIfMissionIsCompleted("A14");
            missionsLoader.CheckIfMissionIsCompleted("A13");
        }
        // The counter rises before B6, C8 and B7 are checked, so those checks see the new count.
        gameplayManager.GameManager.missionManager.killedChickenCounter++;
        missionsLoader.CheckIfMissionIsCompleted("B6");
        missionsLoader.CheckIfMissionIsCompleted("C8");
        missionsLoader.CheckIfMissionIsCompleted("B7");
    }

    protected void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        GoToRandomPointState.Init(stateMachine, this, "ChickenIdleState");
        // Idle and the move to a random point name each other, so the chicken alternates between
        // them.
        IdleState.Init(stateMachine, this, "ChickenGoToARandomPointState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        stateMachine.AddState<ChickenIdleState>(IdleState);
        stateMachine.AddState<ChickenGoToARandomPointState>(GoToRandomPointState);
        stateMachine.AddState<ChichenDeadState>(DeadState);
        // The starting state is set only after all three states are registered.
        stateMachine.SetState<ChickenGoToARandomPointState>();
    }
}
