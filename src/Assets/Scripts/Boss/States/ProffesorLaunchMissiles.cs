/*
 * Boss state that, on entry, starts the rocket animation and sound, fires one volley set up from
 * missiles and homingMissiles, and drops one barrel. It then changes to ToState after duration
 * seconds. Init must run first, because it sets probe and hands the probe and the player to the
 * two helpers. DoAfter stops the animation and the launcher, so any way out of the state also ends
 * the volley.
 */
using System;
using UnityEngine;

/// <summary>
/// The Professor fires his missiles at the player and drops a barrel in the arena,
/// until his chair overheats
/// </summary>
[Serializable]
public class ProffesorLaunchMissiles : State
{
    public ProbeDropBarrels dropBarrels;
    public RocketLauncher missileLauncher;
    public int missiles = 5;
    public bool homingMissiles = true;
    public float duration = 5f;

    private ProffesorProbe probe;
    private float timer;

    public void Init(StateMachine fsm, Entity enemy, string toState)
    {
        base.Init(fsm);

        probe = enemy as ProffesorProbe;
        ToState = toState;

        dropBarrels.Init(probe);
        missileLauncher.Init(probe.gameplayManager.PlayerManager.Player);
    }

    public override void DoBefore()
    {
        timer = duration;

        probe.ProbeAnimator.LaunchRockets(true);
        probe.gameplayManager.GameManager.soundManager.PlayFXSound(probe.GetAudio(ProffesorProbe.AudioType.ROCKETS), false);

        missileLauncher.SetLaunchInfo(missiles, homingMissiles);
        missileLauncher.LaunchRockets();
        dropBarrels.DropBarrel();
    }

    public override void UpdateState(float deltaTime)
    {
        timer -= deltaTime;

        if (timer < 0)
        {
            ChangeState(ToState);
        }
    }

    public override void DoAfter()
    {
        probe.ProbeAnimator.LaunchRockets(false);
        missileLauncher.StopSendingRockets();
    }
}
