/*
 * Runs a boss round in three stages: wizard, then football, then the anime captain. BossDied
 * matches the boss name, hides the beaten captain and plays the switch animation at its position.
 * The animation's completion callback then activates and starts the next captain. The last defeat
 * starts the outro dialog, hides the gameplay UI and turns controls off, and the end of that
 * dialog runs the ending.
 */
using UnityEngine;

public class GamesConRound10 : RoundStateBase
{
    public GamesConRound10BossSwitch changeBoss;
    public CaptainFootball football;
    public CaptainWizard wizard;
    public CaptainSailorMoon sailorMoon;
    public GamesConRound10Ending ending;
    
    protected override void IntroStarted()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.GAMESCON_Round_10_Intro);
    }

    protected override void GameStarted()
    {
        wizard.Init(gameplayManager);
        wizard.gameObject.SetActive(true);
    }

    protected override void AllEnemiesDied()
    {
    }

    protected override void PreComplete()
    {
    }

    protected override void GameCompleted()
    {
    }

    protected override void GameLost()
    {
    }

    /// <summary>
    /// The intro dialog's end starts the game. The outro's end calls MoveSailorMoon, which relies
    /// on ending.Init having been called in the "Capt.Anime" branch.
    /// </summary>
    protected override void DialogWithIDCompleted(string dialogID)
    {
        switch (dialogID)
        {
            case Dialogs.GAMESCON_Round_10_Intro:
                Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
                
                break;

            case Dialogs.GAMESCON_Round_10_Outro:
                ending.MoveSailorMoon();
                break;
        }
    }
  

    /// <summary>
    /// BossName must match these literals exactly, and any other name does nothing. Each captain is
    /// hidden before its transition plays, so it is off screen while the animation runs.
    /// </summary>
    protected override void BossDied(BossBase boss)
    {
        switch (boss.BossName)
        {

            case "Capt.Wizard":
                wizard.gameObject.SetActive(false);

                changeBoss.ActivateAnimation(wizard.transform.position, false, GamesConRound10BossSwitch.CaptainTransitions.WIZARD_TO_FOOTBALL, WizardDied);

                break;

            case "Capt.Football":

                football.gameObject.SetActive(false);

                changeBoss.ActivateAnimation(football.transform.position, false, GamesConRound10BossSwitch.CaptainTransitions.FOOTBALL_TO_SAILOR, FootballerDied);

                break;

            case "Capt.Anime":
                sailorMoon.gameObject.SetActive(false);
                ending.Init(gameplayManager.PlayerManager.Player.transform, sailorMoon.transform);
                PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.GAMESCON_Round_10_Outro);
                gameplayManager.UIManager.gameplayPanel.Activate(false);
                Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));
                break;
        }
    }

    void WizardDied()
    {
        football.gameObject.SetActive(true);
        football.Init(gameplayManager);
        football.ActivateFootBaller();
    }

    /// <summary>
    /// The next captain appears where the footballer was beaten.
    /// </summary>
    void FootballerDied()
    {
        sailorMoon.transform.position = football.transform.position;
        sailorMoon.gameObject.SetActive(true);
        sailorMoon.Init(gameplayManager);
        sailorMoon.ActivateSailorMoon();
    }
}
