/*
 * Drives round 10 as a chain of dialogs and animations. The intro dialog leads to the human boss
 * stepping out, a mid dialog, and then its detaching; when detaching ends, the final boss brain is
 * activated with its head at the boss's head position. PreComplete opens another dialog. When that
 * dialog ends, the head is hidden, the player is moved offscreen and the finale starts at the
 * player's position; the finale parts then finish the round. Init must run before any of this,
 * since it wires every callback.
 */
using UnityEngine;

public class TowerRound10 : RoundStateBase
{
    public FinalBossBrain finalBossBrain;
    public TowerRound10FinalAnimation finalAnimation;
    public TowerRound10BossAppears humanBoss;

    public GameObject head;

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        humanBoss.Init(DeAttachedCompleted);
        finalAnimation.Init(gameplayManager.CameraManager.CameraFollow);

        // This handler is added after finalAnimation.Init subscribed part3.Activate, so at full
        // black part3 is shown before the boss brain is hidden. OnPitchBlack removes itself, so
        // this happens only once.
        finalAnimation.part2.OnCompleteBlack += OnPitchBlack;
    }

    /// <summary>
    /// Jumps straight to the boss fight. It hides the human boss, activates the brain at its
    /// initial position, and shows the head target instead of the head.
    /// </summary>
    public void SkipIntro()
    {
        humanBoss.gameObject.SetActive(false);

        finalBossBrain.Activate();

        finalBossBrain.AnimatorBase.transform.position = finalBossBrain.initState.InitialPosition;
        finalBossBrain.initState.illumiHead.gameObject.SetActive(false);
        finalBossBrain.initState.headTargetPosition.gameObject.SetActive(true);
    }

    protected override void IntroStarted()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_10_INTRO");
    }

    protected override void GameStarted()
    {
        gameplayManager.UIManager.gameplayPanel.Activate(true);
    }

    protected override void AllEnemiesDied()
    {

    }

    protected override void PreComplete()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TOWER_ROUND_10_MID_PART_3");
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
            case "TOWER_ROUND_10_INTRO":
                humanBoss.Appear();
                break;

            case "TOWER_ROUND_10_MID_PART_1":
                humanBoss.DeAttach();
                break;

            case "TOWER_ROUND_10_MID_PART_3":
                head.SetActive(false);
                gameplayManager.PlayerManager.Player.PlaceOffscreen();
                finalAnimation.ActivatePart1(gameplayManager.PlayerManager.Player.transform.position);
                break;
        }
    }

    protected override void BossDied(BossBase boss)
    {
        // Hides the gameplay panel whenever any boss dies.
        gameplayManager.UIManager.gameplayPanel.Activate(false);
    }

    void DeAttachedCompleted()
    {
        finalBossBrain.initState.SetHeadPosition(humanBoss.headPosition.position);
        finalBossBrain.Activate();
    }

    void OnPitchBlack()
    {
        finalBossBrain.gameObject.SetActive(false);
        finalAnimation.part2.OnCompleteBlack -= OnPitchBlack;
    }
}
