/*
 * Lays a single egg mine per state instance. The first entry plays the laying clip, the LAY_EGG
 * animation event spawns the mine, and the state leaves once 1.3 seconds have passed. eggDropped
 * is never cleared, so every later entry passes straight on to ToState.
 */
using System;
using UnityEngine;

[Serializable]
public class EvilChickenLayEgg : State
{
    public Eggmine eggMine;

    private float exitTime = 1.3f;
    private EvilChickenBrain enemyBase;

    private float timer;
    private bool eggDropped = false;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        enemyBase = enemy as EvilChickenBrain;
        ToState = toState;
        // The mine is bound to the gameplay manager here, before any LAY_EGG event can call
        // BornEgg.
        eggMine.Init(enemyBase.gameplayManager);
    }

    public override void DoBefore()
    {
        if (eggDropped)
        {
            ChangeState(ToState);
            return;
        }

        enemyBase.AnimatorBase.PlayAnimation(new string[1] { "Lay Egg" });
        // Set when the clip starts, not when LAY_EGG fires.
        eggDropped = true;
        timer = 0;
    }

    public override void UpdateState(float deltaTime)
    {
        timer += deltaTime;

        if (timer > exitTime)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {

    }

    public override void OnAnimationTrigger(AnimationEvents aEvent)
    {
        switch (aEvent)
        {
            case AnimationEvents.LAY_EGG:
                eggMine.BornEgg();
                break;
        }
    }
}
