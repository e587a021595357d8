/*
 * Round 3 controller: Init wires up the intro, the traps and the timer. When the intro animation
 * finishes, ActivatTraps starts the first trap, runs the timer and turns controls back on.
 * GameCompleted finishes the current trap and stops the timer, while GameLost just stops the
 * timer.
 */
using UnityEngine;

public class TowerRound3 : RoundStateBase
{
    public TowerRound3Intro intro;
    public TrapsManager trapsManager;

    public TowerRound3Timer timer;

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        intro.Init(gameplayManager, this);
        trapsManager.Init(gameplayManager);

        timer.Init();
    }

    public void ActivatTraps()
    {
        trapsManager.StartNextTrap();
        timer.Activate(true);
        // Controls were switched off when the intro button was hit.
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_ON));
    }

    protected override void IntroStarted()
    {}

    protected override void GameStarted()
    {}

    protected override void AllEnemiesDied()
    {}

    protected override void PreComplete()
    {}

    protected override void GameCompleted()
    {
        trapsManager.Complete();
        timer.Activate(false);
    }

    protected override void GameLost()
    {
        timer.Activate(false);
    }

    protected override void DialogWithIDCompleted(string dialogID)
    {}

    protected override void BossDied(BossBase boss)
    {}
}
