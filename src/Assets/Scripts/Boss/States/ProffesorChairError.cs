/*
 * Init must run first: it casts the entity to ProffesorProbe, sets ToState and hands the probe to
 * the engine. DoBefore resets the timer to duration and turns on the spin, the countdown and
 * engine damage. UpdateState moves to ToState once the timer drops below zero, and DoAfter turns
 * all three off.
 */
using System;
using UnityEngine;

/// <summary>
/// The chair breaks down and spins: its engine can be hit until the countdown ends
/// </summary>
[Serializable]
public class ProffesorChairError : State
{
    public ProbeEngine engine;
    public float duration = 6f;

    private ProffesorProbe probe;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;

        engine.Init(probe);
    }

    public override void DoBefore()
    {
        timer = duration;

        probe.hasPlayedOuch = false;
        probe.ProbeAnimator.Spin(true);
        probe.warningCountDown.ActivateAnim();
        engine.CanBeDamaged = true;
    }

    public override void UpdateState(float deltaTime)
    {
        timer -= deltaTime;
        probe.warningCountDown.UpdateTimer(timer);

        if (timer < 0)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        probe.ProbeAnimator.Spin(false);
        probe.warningCountDown.DeactivateAnim();
        engine.CanBeDamaged = false;
    }
}
