/*
 * Challenge with the action and weapon-swap buttons disabled from Init onward; it completes when
 * all enemies die.
 */
using UnityEngine;

public class CantDodgeThis : DailyChallenge
{
    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        // Disabled after base.Init, so the round-state listener is already in place.
        gameplayManager.UIManager.gameplayPanel.controls.ActivateActionButton(false);
        gameplayManager.UIManager.gameplayPanel.controls.ActivateWeaponSwapButton(false);
    }

    protected override void AllEnemiesDied()
    {
        ChallengeCompleted();
    }

}
