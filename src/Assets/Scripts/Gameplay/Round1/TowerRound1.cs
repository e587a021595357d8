/*
 * Runs round 1's opening cutscene before play. Init turns off camera following and the gameplay
 * panel, then prepares part2Intro and the black screen, with PitchBlackComplete as the screen's
 * end callback and ActivateSecondPart hooked to its full-black moment. IntroStarted raises the
 * tower. When the TOWER_ROUND_1_INTRO dialog completes, the black screen starts; at full black the
 * building intro is hidden. When the black animation ends, part2Intro plays and raises
 * GAME_STARTED, and GameStarted turns camera following back on.
 */
using UnityEngine;

public class TowerRound1 : RoundStateBase
{
    public TowerBuildingIntro buildingIntro; 

    public TowerRound1Part2 part2Intro;
    public BlackScreenAnimation pitchBlack;


    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        gameplayManager.CameraManager.CameraFollow.cameraFollowsThePlayer = false;
        gameplayManager.UIManager.gameplayPanel.Activate(false);

        part2Intro.Init(gameplayManager);

        pitchBlack.Init(PitchBlackComplete);
        pitchBlack.OnCompleteBlack += ActivateSecondPart;
    }

    public void SkipIntro()
    {
        buildingIntro.gameObject.SetActive(false);
    }

    protected override void IntroStarted()
    {
        buildingIntro.Activate(true);
    }

    protected override void GameStarted()
    {
        gameplayManager.CameraManager.CameraFollow.cameraFollowsThePlayer = true;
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

    protected override void DialogWithIDCompleted(string dialogID)
    {
        switch (dialogID)
        {
            case "TOWER_ROUND_1_INTRO":
                pitchBlack.Activate();
                break;
        }
    }

    protected override void BossDied(BossBase boss)
    {

    }

    void ActivateSecondPart()
    {
        buildingIntro.Activate(false);
        // Removing the handler here makes the hide run only on the first full black.
        pitchBlack.OnCompleteBlack -= ActivateSecondPart;
    }

    void PitchBlackComplete()
    {
        part2Intro.PlayAnimatiom();
    }
}
