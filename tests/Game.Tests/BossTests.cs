/*
 * Plays four boss and special rounds end to end, each on a freshly booted game. Each test loads a
 * round through GameplayScene with an EnemyFixtures builder. It drives the round by reading
 * dialogs, placing the player, landing hits and running engine time, and checks states, life
 * values and round progress. A RoundRecorder, where used, is made after the load, so it sees only
 * the states that follow. Each test ends by asserting that EngineHost recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    [Fact]
    public void ProfessorProbeFightFromIntroDialogToRoundComplete()
    {
        GameManager game = BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_10", EnemyFixtures.BuildProfessor);
        RoundRecorder round = new RoundRecorder();
        ProffesorProbe probe = Object.FindObjectOfType<ProffesorProbe>();
        // Hits are aimed at the chair engine reached through the probe's chairError state, not at
        // the probe object.
        ProbeEngine engine = probe.chairError.engine;

        Assert.Equal(RoundState.INTRO_STARTED, GamePlayManager.GameState);
        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 10f));
        Assert.Equal(new Vector3(8f, -2f, 0f), probe.transform.position);
        EnemyFixtures.ReadDialog(Dialogs.LABS_BOSS_PART_1);
        // The recorder was made after the intro started, so the first state it holds is
        // GAME_STARTED, reached by reading the intro dialog.
        Assert.Equal(new[] { RoundState.GAME_STARTED }, round.States.ToArray());
        Assert.IsType<ProffesorLaunchMissiles>(probe.CurrentState);
        EnemyFixtures.Hit(engine, 10f, DamageType.NORMAL);
        // A hit landed while the probe is launching missiles leaves its life at 100.
        Assert.Equal(100f, probe.life);

        HashSet<string> visited = new HashSet<string>();
        while (probe.life > 0)
        {
            // The single | evaluates both sides, so the current state's name goes into visited on
            // every poll, even when the chair-error check is already true; the wait ends on a
            // state not seen before or on the chair error.
            Assert.True(EngineHost.RunUntil(() => visited.Add(probe.CurrentState.GetType().Name) | probe.CurrentState is ProffesorChairError, 30f));
            // Each pass lands one 10-point hit, so from 100 life at least ten hits must land
            // before the loop ends.
            EnemyFixtures.Hit(engine, 10f, DamageType.NORMAL);
            visited.Add(probe.CurrentState.GetType().Name);
            EngineHost.Run(0.5f);
        }
        Assert.Equal(1f, probe.HealthBar.health.fillAmount);
        // Superset passes when visited holds all four named states, whatever other states it also
        // saw.
        Assert.Superset(new HashSet<string> { "ProffesorLaunchMissiles", "ProffesorChairError", "ProffesorGoOutOfTheScreen", "ProffesorGoOutAndIn" }, visited);

        Assert.True(UIDialogs.Instance.dialogBackground.activeSelf);
        EnemyFixtures.ReadDialog(Dialogs.LABS_BOSS_OUTRO_PART_1);
        // Reading the outro dialog completes the round within five seconds, which unlocks the
        // first Sewers round and records the round-10 completion event.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_COMPLETED), 5f));
        Assert.Contains("Sewers_Round_1", game.levelLoader.GetUnlockedLevels());
        Assert.Contains(AppsFlyer.StandInTrackedEvents, e => e.Key == "gamecomplete_round10");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PoopyPieChasesThePlayerThenFallsDownToBeHitAndChasesAgain()
    {
        BootTests.BootFresh();
        EnemyFixtures.RegisterDialogs();
        GamePlayManager gm = GameplayScene.Load("Sewers_Round_10", EnemyFixtures.BuildPoopyPie);
        PoopyPie poopy = Object.FindObjectOfType<PoopyPie>();
        Vector3 start = poopy.transform.position;

        Assert.True(EngineHost.RunUntil(() => UIDialogs.Instance.dialogBackground.activeSelf, 5f));
        // While the intro dialog is open the gameplay canvas is disabled; reading the dialog turns
        // it back on.
        Assert.False(gm.UIManager.gameplayPanel.canvas.enabled);
        EnemyFixtures.ReadDialog(Dialogs.SEWERS_BOSS_PART_1);
        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        Assert.True(gm.UIManager.gameplayPanel.canvas.enabled);
        Assert.IsType<PoopyPieChasePlayer>(poopy.CurrentState);
        EnemyFixtures.Hit(poopy, 10f, DamageType.NORMAL);
        // Hitting Poopy Pie while he chases leaves his life at 100.
        Assert.Equal(100f, poopy.life);
        Assert.True(EngineHost.RunUntil(() => poopy.CurrentState is PoopyIsDownState, 5f));
        // By the time he is down he has moved left of where he started.
        Assert.True(poopy.transform.position.x < start.x);
        Player player = GameplayScene.Player(gm);
        // Putting the player one Direction vector back from Poopy Pie lets the melee connect: his
        // life drops and the combo counts one hit.
        player.transform.position = poopy.transform.position - player.Direction;
        player.combat.MeleeAttack(DamageType.NORMAL);
        Assert.True(poopy.life < 100f);
        Assert.Equal(1, player.combat.Combo.ComboCount);
        Assert.True(EngineHost.RunUntil(() => poopy.CurrentState is PoopyPieChasePlayer, 5f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void InTheLabRoundsTheProfessorWarnsThenRunsOverThePlayerInHisLane()
    {
        BootTests.BootFresh();
        ProffesorProbeRounds runs = null;
        // The builder runs inside Load and hands the rounds object out through the lambda, so runs
        // is null until Load has called it.
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", extras => runs = EnemyFixtures.BuildProfessorRuns(extras));
        // Every wave enemy is switched off, so only the professor's run can change the player's
        // life.
        foreach (EnemyBase enemy in gm.SwarmManager.Waves.SelectMany(w => w.Enemies))
        {
            enemy.gameObject.SetActive(false);
        }
        Player player = GameplayScene.Player(gm);
        player.transform.position = new Vector3(0f, -3f, 0f);
        float life = player.LifeValue;

        // After 2.2 seconds the run sits on the player's lane at y -3 but more than 25 units out
        // along x, and the player is unharmed; the hit comes later.
        EngineHost.Run(2.2f);
        Assert.Equal(-3f, runs.transform.position.y);
        Assert.True(Mathf.Abs(runs.transform.position.x) > 25f);
        Assert.Equal(life, player.LifeValue);
        Assert.True(EngineHost.RunUntil(() => player.LifeValue < life, 4f));
        // When it connects, the run takes exactly 25 off the player's life.
        Assert.Equal(life - 25f, player.LifeValue);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BreakingTheWeaponXCrateReleasesTheCloneAndStartsTowerRound6()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Tower_Round_6", EnemyFixtures.BuildCloneCrate);
        RoundRecorder round = new RoundRecorder();
        // The clone is read from the round component, as it starts inactive and FindObjectOfType
        // does not return inactive objects.
        OBROTRACloneBrain clone = Object.FindObjectOfType<TowerRound6>().obrotraClone;
        Player player = GameplayScene.Player(gm);
        WeaponXCrate crate = Object.FindObjectOfType<WeaponXCrate>();
        Assert.Equal(RoundState.INTRO_STARTED, GamePlayManager.GameState);
        Assert.False(clone.gameObject.activeSelf);

        // A melee from where the round spawns the player breaks the crate: the clone shows and the
        // crate leaves the active entities, while no round state has been recorded yet.
        player.combat.MeleeAttack(DamageType.NORMAL);
        Assert.True(clone.gameObject.activeSelf);
        Assert.DoesNotContain(crate, gm.SwarmManager.ActiveEntities);
        Assert.Empty(round.States);
        // The round starts within 1.5 seconds of the break, and the clone then counts as active
        // and sits among the active entities.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_STARTED), 1.5f));
        Assert.True(clone.isActive);
        Assert.Contains(clone, gm.SwarmManager.ActiveEntities);

        // The clone first idles, then turns to a melee attack within five seconds.
        Assert.IsType<EnemyIdleState>(clone.CurrentState);
        Assert.True(EngineHost.RunUntil(() => clone.CurrentState is EnemyMeleeAttackState, 5f));
        Assert.Empty(EngineHost.Exceptions);
    }
}
