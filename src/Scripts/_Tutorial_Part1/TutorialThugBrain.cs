/*
 * Runs a melee tutorial enemy on the shared swarm state machine, with a weighted choice between
 * approaching and idling. It registers itself with the swarm manager on Init. In the first
 * tutorial scene it shows a one-time health popup once the melee state's hit counter reaches one.
 * SetAttackState lets outside code send it straight into the approach.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TutorialThugBrain : EnemyBase, IDamageable
{
    public bool showPopup;


    public MeleeSwarmState SwarmState;
    public EnemyGoToMeleeAttackPosition GoToMeleeAttack;
    public EnemyMeleeAttackState MeleeState;
    public EnemyIdleState IdleState;
    public EnemyDeadState DeadState;
    public EnemyDamageState DamageState;
    public DecisionState decision;
    public FallState fallState;
    public JumpEntryState entryState;

    protected override void Update()
    {
        base.Update();

        // The static flag is set as the popup opens, so the popup appears once per flag reset, not
        // once per thug; until then the check runs every frame.
        if (LoadingManager.ActiveScene == "Tutorial Part 1" && TutorialManager.showedHealthMessage == false)
        {
            if (MeleeState.HitCounter == 1)
            {
                MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Health info Popup", string.Empty, string.Empty, null, null);
                TutorialManager.showedHealthMessage = true;
            }
        }

    }

    public override void Init(GamePlayManager gamePlayManager, SpawnPoint spawnPoint)
    {
        base.Init(gamePlayManager, spawnPoint);

        // The Contains check keeps repeated Init calls from adding this thug twice, and a missing
        // SwarmManager skips registration.
        if (gamePlayManager.SwarmManager != null && !gamePlayManager.SwarmManager.ActiveEntities.Contains(this))
        {
            gamePlayManager.SwarmManager.ActiveEntities.Add(this);
        }
    }

    /// <summary>
    /// Marks the thug active and sends it walking to its melee position, skipping the entry and
    /// decision states.
    /// </summary>
    public void SetAttackState()
    {
        isActive = true;
        AnimatorBase.PlayAnimation("Walk");
        stateMachine.SetState<EnemyGoToMeleeAttackPosition>();
    }

    protected override void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        dic.Add("EnemyGoToMeleeAttackPosition", 80);
        dic.Add("EnemyIdleState", 20);

        SwarmState.Init(stateMachine, this, "EnemyGoToMeleeAttackPosition");
        MeleeState.Init(stateMachine, this, "SwarmDecision");
        GoToMeleeAttack.Init(stateMachine, this, "EnemyMeleeAttackState");
        DeadState.Init(stateMachine, this, "EnemyIdleState");
        DamageState.Init(stateMachine, this, "SwarmDecision");
        IdleState.Init(stateMachine, this, "SwarmDecision");
        decision.Init(stateMachine, dic);
        // Both entries, falling in and jumping in, hand over to SwarmDecision.
        fallState.Init(stateMachine, this, "SwarmDecision");
        entryState.Init(stateMachine, this, "SwarmDecision");


        stateMachine.AddState<EnemyIdleState>(IdleState);
        stateMachine.AddState<EnemyGoToMeleeAttackPosition>(GoToMeleeAttack);
        stateMachine.AddState<JumpEntryState>(entryState);
        stateMachine.AddState<FallState>(fallState);
        stateMachine.AddState<MeleeSwarmState>(SwarmState);
        stateMachine.AddState<EnemyMeleeAttackState>(MeleeState);
        stateMachine.AddState<EnemyDamageState>(DamageState);
        stateMachine.AddState<EnemyDeadState>(DeadState);
        stateMachine.AddState<SwarmDecision>(new SwarmDecision(stateMachine, this, "DecisionState", "MeleeSwarmState"));
        stateMachine.AddState<DecisionState>(decision);
    }

    protected override void SetInitialState(SpawnPoint spawnPoint)
    {
        // Top spawns fall in, side spawns jump in. There is no current-state guard, so calling
        // this while already in that state sets it again.
        if (spawnPoint.SpawnSide == SpawnSides.TOP)
        {
            if (stateMachine.HasBehaviour<FallState>())
            {
                stateMachine.SetState<FallState>();
            }
        }
        else if (spawnPoint.SpawnSide == SpawnSides.LEFT || spawnPoint.SpawnSide == SpawnSides.RIGHT)
        {
            if (stateMachine.HasBehaviour<JumpEntryState>())
            {
                stateMachine.SetState<JumpEntryState>();
            }
        }


    }
}
