/*
 * End-to-end captain boss fights that boot the game, load a round through CaptainFixtures, and
 * drive it by stepping the engine, reading dialogs and dealing hits directly. Each test follows
 * the same order: boot fresh, register dialogs, load the scene, then create a RoundRecorder so
 * that later round states are recorded in order. From there the test alternates RunUntil waits
 * with hits and checks on life, state-machine type and active objects. Each RunUntil result is
 * asserted, so a stalled wait fails at that point rather than at some later check. Every test ends
 * by requiring that EngineHost caught no exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CaptainTests
{
    /// <summary>
    /// The Captain Football round. The intro dialog starts the game, and hits during the roll are
    /// ignored. Hits while the captain is idle count, and the finishing hit opens the outro, which
    /// leads to PRE_COMPLETE, GAME_COMPLETED and the unlock of round 7.
    /// </summary>
    [Fact]
    public void CaptainFootballFightFromIntroDialogThroughOutroToRoundComplete()
    {
        GameManager game = BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("GamesCon_Round_6", CaptainFixtures.BuildGamesConRound6);
        RoundRecorder round = new RoundRecorder();
        CaptainFootball football = Object.FindObjectOfType<CaptainFootball>();

        // Waits up to 10 seconds of simulated time for the intro dialog, because reading it is
        // what advances the round.
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 10f));
        EnemyFixtures.ReadDialog(Dialogs.GAMESCON_Round_6_Intro);
        // The recorder holds exactly one state, GAME_STARTED, after the intro, with nothing
        // recorded before it.
        Assert.Equal(new[] { RoundState.GAME_STARTED }, round.States.ToArray());
        Assert.IsType<CaptainFootBallRoll>(football.CurrentState);
        // While the captain rolls, three footballer minions are active in the swarm.
        Assert.Equal(3, gm.SwarmManager.ActiveEntities.OfType<FootBallerBrain>().Count());
        // A hit on the left damage point during the roll must do nothing, so life stays at 100.
        EnemyFixtures.Hit(football.leftDamagePoint, 10f, DamageType.NORMAL);
        Assert.Equal(100f, football.life);

        // Damage only lands once the captain has reached the idle state.
        Assert.True(EngineHost.RunUntil(() => football.CurrentState is CaptainFootBallIdle, 5f));
        // 20 damage on the right point takes life from 100 to 80.
        EnemyFixtures.Hit(football.rightDamagePoint, 20f, DamageType.NORMAL);
        Assert.Equal(80f, football.life);
        // The 80-point hit brings life to zero. The outro dialog is open straight away, and the
        // left damage point has left the swarm's active entities.
        EnemyFixtures.Hit(football.leftDamagePoint, 80f, DamageType.NORMAL);
        Assert.True(UIDialogs.Instance.dialogBackground.activeSelf);
        Assert.DoesNotContain(football.leftDamagePoint, gm.SwarmManager.ActiveEntities);
        EnemyFixtures.ReadDialog(Dialogs.GAMESCON_Round_6_Outro);
        // After the outro is read, the last state is PRE_COMPLETE. GAME_COMPLETED only arrives
        // within the following 5 seconds, not in the same step.
        Assert.Equal(RoundState.PRE_COMPLETE, round.States.Last());
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_COMPLETED), 5f));
        Assert.Contains("GamesCon_Round_7", game.levelLoader.GetUnlockedLevels());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Round 10 chains the Wizard, then Football, then Sailor Moon, each appearing only after the
    /// previous one's GameObject is disabled. It ends on the Sailor Moon ending and the unlock of
    /// Tower_Round_1.
    /// </summary>
    [Fact]
    public void TheThreeCaptainsFightInTurnThroughTheirTransitionsToTheEndingScene()
    {
        GameManager game = BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("GamesCon_Round_10", CaptainFixtures.BuildGamesConRound10);
        RoundRecorder round = new RoundRecorder();
        GamesConRound10 captains = Object.FindObjectOfType<GamesConRound10>();
        CaptainWizard wizard = captains.wizard;
        Player player = GameplayScene.Player(gm);

        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 10f));
        EnemyFixtures.ReadDialog(Dialogs.GAMESCON_Round_10_Intro);
        // While his fire is up in WizardFireIdle, a 10-point hit leaves the wizard at 100 life.
        Assert.IsType<WizardFireIdle>(wizard.CurrentState);
        EnemyFixtures.Hit(wizard, 10f, DamageType.NORMAL);
        Assert.Equal(100f, wizard.life);

        // The creepers come in and blow up; one's death drops the comic book (a 100% drop chance here), which OBROTRA
        // picks up and throws at the Wizard: his fire goes out.
        ComicBook comic = wizard.spawner.comicBook;
        Assert.True(EngineHost.RunUntil(() => gm.SwarmManager.ActiveEntities.OfType<CreeperBrain>().Any(), 3f));
        Assert.True(EngineHost.RunUntil(() => comic.gameObject.activeSelf, 5f));
        EngineHost.Run(1f);
        // Moving the player onto the comic puts it in reach of the Action tap, which must lead the
        // wizard into WizardTurnFireOff within 3 seconds.
        player.transform.position = comic.transform.position;
        GameplayScene.Tap("Action");
        Assert.True(EngineHost.RunUntil(() => wizard.CurrentState is WizardTurnFireOff, 3f));
        // With the fire out, a 30-point hit moves him into WizardFrost, whose inverableState
        // freezes the camera. The next hit is made only after he reaches Vunerable.
        EnemyFixtures.Hit(wizard, 30f, DamageType.NORMAL);
        Assert.IsType<WizardFrost>(wizard.CurrentState);
        Assert.True(wizard.inverableState.CameraFreeze.IsFreezing);
        Assert.True(EngineHost.RunUntil(() => wizard.CurrentState is Vunerable, 3f));
        // The 70-point hit in Vunerable disables the wizard's GameObject, which is what hands over
        // to Football.
        EnemyFixtures.Hit(wizard, 70f, DamageType.NORMAL);
        Assert.False(wizard.gameObject.activeSelf);

        CaptainFootball football = captains.football;
        // Football is inactive until the wizard is gone, then appears within 2 seconds already
        // flagged isActive.
        Assert.False(football.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => football.gameObject.activeSelf, 2f));
        Assert.True(football.isActive);
        Assert.True(EngineHost.RunUntil(() => football.CurrentState is CaptainFootBallIdle, 5f));
        // One 100-point hit on the left point while idle ends Football. Sailor Moon then appears
        // within 2 seconds, starting in CaptainAnimeGoToAttack.
        EnemyFixtures.Hit(football.leftDamagePoint, 100f, DamageType.NORMAL);
        CaptainSailorMoon sailorMoon = captains.sailorMoon;
        Assert.True(EngineHost.RunUntil(() => sailorMoon.gameObject.activeSelf, 2f));
        Assert.IsType<CaptainAnimeGoToAttack>(sailorMoon.CurrentState);

        // Defeating Sailor Moon disables her and shows her ending object before the outro dialog
        // is read.
        EnemyFixtures.Hit(sailorMoon, 100f, DamageType.NORMAL);
        Assert.False(sailorMoon.gameObject.activeSelf);
        Assert.True(captains.ending.sailorMoonEnding.activeSelf);
        EnemyFixtures.ReadDialog(Dialogs.GAMESCON_Round_10_Outro);
        // GAME_COMPLETED gets up to 10 seconds here, and by then the ending animator's object must
        // be active.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_COMPLETED), 10f));
        Assert.True(captains.ending.animator.gameObject.activeSelf);
        Assert.Contains("Tower_Round_1", game.levelLoader.GetUnlockedLevels());
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Tower round 10 plays out in stages. The human boss's two dialogs come before any round
    /// state, and the game starts only after them. Phase 1 is won with a thrown rocket and phase 2
    /// through the smash hands, and the death runs through PRE_COMPLETE and two more dialogs to
    /// GAME_COMPLETED.
    /// </summary>
    [Fact]
    public void TriangleHeadFightFromTheHumanBossThroughHisPhasesToTheFinale()
    {
        GameManager game = BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("Tower_Round_10", CaptainFixtures.BuildTowerRound10);
        RoundRecorder round = new RoundRecorder();
        TowerRound10 tower = Object.FindObjectOfType<TowerRound10>();
        FinalBossBrain boss = tower.finalBossBrain;
        Player player = GameplayScene.Player(gm);

        // The human boss steps out, talks, and lets his head go: Triangle Head drops in and the fight starts.
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 10f));
        EnemyFixtures.ReadDialog("TOWER_ROUND_10_INTRO");
        // A second dialog follows the intro within 3 seconds, and both are read before the
        // recorder has seen any state.
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 3f));
        EnemyFixtures.ReadDialog("TOWER_ROUND_10_MID_PART_1");
        Assert.Empty(round.States);
        // GAME_STARTED comes only after both dialogs, by which time the human boss is hidden and
        // the brain is in FinalBossMovement.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_STARTED), 10f));
        Assert.False(tower.humanBoss.gameObject.activeSelf);
        Assert.IsType<FinalBossMovement>(boss.CurrentState);

        // Phase 1: a rocket stuck in the floor, thrown back by OBROTRA, hurts him.
        MasterRocket rocket = null;
        // Polls the launcher's child rockets for one whose interactable animation is showing. The
        // assignment inside the lambda passes the found rocket out to the test.
        Assert.True(EngineHost.RunUntil(() => (rocket = boss.movement.rocketLauncher.GetComponentsInChildren<MasterRocket>().FirstOrDefault(r => r.interactableAnimation.activeSelf)) != null, 3f));
        player.transform.position = rocket.transform.position;
        GameplayScene.Tap("Action");
        Assert.True(EngineHost.RunUntil(() => boss.life < 100f, 3f));
        // The thrown rocket takes exactly 30 off 100.
        Assert.Equal(70f, boss.life);
        Assert.IsType<FinalBossDamage>(boss.CurrentState);

        // Phase 2: the mid dialog, then he goes to the centre and smashes, and his hand can be hit.
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 3f));
        EnemyFixtures.ReadDialog("TOWER_ROUND_10_MID_PART_2");
        Assert.True(EngineHost.RunUntil(() => boss.CurrentState is FinalBossLeftSmash, 5f));
        // In FinalBossLeftSmash only the left hand hurts: 10 on the right point leaves life at 70.
        // The 70 on the left then empties what remains and switches him to FinalBossDead.
        EnemyFixtures.Hit(boss.rightSmash.damagePoint, 10f, DamageType.NORMAL);
        Assert.Equal(70f, boss.life);
        EnemyFixtures.Hit(boss.leftSmash.damagePoint, 70f, DamageType.NORMAL);
        Assert.IsType<FinalBossDead>(boss.CurrentState);

        // His head flies off: PRE_COMPLETE, the last mid dialog, the finale and its outro, and the game is complete.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.PRE_COMPLETE), 5f));
        EnemyFixtures.ReadDialog("TOWER_ROUND_10_MID_PART_3");
        // Once PRE_COMPLETE is recorded and MID_PART_3 is read, the head object is already hidden.
        Assert.False(tower.head.activeSelf);
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 5f));
        // By the time the outro dialog shows, the boss's own GameObject is disabled.
        Assert.False(boss.gameObject.activeSelf);
        EnemyFixtures.ReadDialog("TOWER_ROUND_10_OUTRO_2");
        // Reading the outro does not complete the game in the same step; GAME_COMPLETED arrives
        // within the next 5 seconds.
        Assert.DoesNotContain(RoundState.GAME_COMPLETED, round.States);
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_COMPLETED), 5f));
        Assert.Empty(EngineHost.Exceptions);
    }
}
