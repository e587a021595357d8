/*
 * Drives single gameplay rounds through GameplayScene.Load and checks their outcomes from the
 * states the game reports. The Recorder subscribes to round-state and wave-UI events through Eve,
 * so a test can assert the exact order of states and waves after it was created. Kill and the
 * direct OnHit calls deal 1000 damage to end an enemy or the player at once. The tests cover the
 * start of a round, winning it, the intro shown only on the first play, losing with retry and
 * home, and pausing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Listens from the moment it is built, so it records only events raised after the test creates
    /// it.
    /// </summary>
    class Recorder : EventListener
    {
        public List<RoundState> States = new List<RoundState>();
        public List<string> Waves = new List<string>();

        public Recorder()
        {
            Eve.Listen<E_RoundState>(e => States.Add((e as E_RoundState).State), this);
            // Stores each wave update as "current/total"; for example, the second of two waves
            // shows as "2/2".
            Eve.Listen<E_WaveUIUpdate>(e => Waves.Add((e as E_WaveUIUpdate).CurrentWave + "/" + (e as E_WaveUIUpdate).TotalWaves), this);
        }
    }

    static void Kill(EnemyBase enemy)
    {
        // 1000 damage tagged as coming from the player.
        enemy.OnHit(CanDamageID.ID.Player, 1000f, DamageType.NORMAL, 0f, null);
    }

    [Fact]
    public void StartingAStoryRoundPlacesObrotraAndShowsTheHudAndBanner()
    {
        GameManager game = BootTests.BootFresh();
        game.gameLoader.EquipedWeapon("BAGUETTE", 0);
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");

        Player player = GameplayScene.Player(gm);
        UIGamePlay hud = gm.UIManager.gameplayPanel;
        UIRoundStart banner = ((UILevelManager)gm.UIManager).roundStart;
        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        Assert.True(player.isActive);
        // Without an intro, the player starts active at the origin.
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Equal("LABS", banner.levelText.text);
        Assert.Equal("ROUND 2", banner.roundText.text);
        Assert.True(hud.canvas.enabled);
        Assert.True(hud.controls.leftHandControls.gameObject.activeSelf || hud.controls.rightHandControls.gameObject.activeSelf);
        Assert.Contains(hud.uiWheel.spawnedSlots, s => s.Weapon != null && s.Weapon.weaponName == "BAGUETTE");
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void KillingTheLastEnemyCompletesTheRoundAndUnlocksTheNext()
    {
        GameManager game = BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        Recorder recorder = new Recorder();
        SwarmManager swarm = gm.SwarmManager;

        // The round has two waves. The first attacks with three enemies, and all of the second
        // wave's enemies wait inactive.
        Assert.Equal(2, swarm.Waves.Count);
        Assert.Equal(3, swarm.Waves[0].attackingList.Count);
        Assert.All(swarm.Waves[1].pendingList, e => Assert.False(e.gameObject.activeSelf));
        // The loop runs over a copy of the list, since the list may change as its enemies die.
        foreach (EnemyBase enemy in swarm.Waves[0].Enemies.ToArray())
        {
            Kill(enemy);
        }
        // "2/2" marks the start of the second wave, and an empty pending list means all of its
        // enemies are spawned.
        Assert.True(EngineHost.RunUntil(() => recorder.Waves.Contains("2/2"), 10f));
        Assert.True(EngineHost.RunUntil(() => swarm.Waves[1].pendingList.Count == 0, 10f));
        // Round 3 stays locked while round 2 is still being played.
        Assert.Empty(game.levelLoader.GetUnlockedLevels().Where(l => l == "Lab_Round_3"));
        int illumi = game.gameLoader.GameData.currentIllumi;

        foreach (EnemyBase enemy in swarm.Waves[1].Enemies.ToArray())
        {
            Kill(enemy);
        }
        EngineHost.RunUntil(() => !gm.SwarmManager.Waves.Any(), 10f);
        EngineHost.Run(1f);
        // Only these two states are expected after the recorder was created: all enemies died,
        // then the game was completed.
        Assert.Equal(new[] { RoundState.ALL_ENEMIES_DIED, RoundState.GAME_COMPLETED }, recorder.States.ToArray());
        Assert.Equal("Level Completed Panel", game.views.panelManager.CurrentPanel);
        Assert.True(game.levelLoader.GetLevelDetailsbySceneName("Lab_Round_2").completed);
        Assert.Contains("Lab_Round_3", game.levelLoader.GetUnlockedLevels());

        // Completing the round pays 100 illumi on top of what the player had before the last wave.
        Assert.Equal(illumi + 100, game.gameLoader.GameData.currentIllumi);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheFirstPlayShowsTheIntroAndReplayingTheSameRoundSkipsIt()
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_1");

        // The first play of this round runs its intro: the HUD is hidden, and the player is
        // inactive at z = -20.
        Assert.Equal(RoundState.INTRO_STARTED, GamePlayManager.GameState);
        Assert.False(gm.UIManager.gameplayPanel.canvas.enabled);
        Assert.False(GameplayScene.Player(gm).isActive);
        Assert.Equal(-20f, GameplayScene.Player(gm).transform.position.z);

        // Loading the same round again skips the intro and starts the game with the player at z =
        // 0.
        gm = GameplayScene.Load("Lab_Round_1");

        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        Assert.True(gm.UIManager.gameplayPanel.canvas.enabled);
        Assert.True(GameplayScene.Player(gm).isActive);
        Assert.Equal(0f, GameplayScene.Player(gm).transform.position.z);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DyingLosesTheRoundAndGameOverRetryReloadsItForEnergyAndHomeGoesToTheMainMenu()
    {
        GameManager game = BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        Recorder recorder = new Recorder();
        Player player = GameplayScene.Player(gm);
        int energy = game.gameLoader.GameData.energy_system_units;

        player.OnHit(CanDamageID.ID.Enemy, 1000f, DamageType.NORMAL, 0f, null);
        // 2.5 s covers the death until the Game Over panel shows.
        EngineHost.Run(2.5f);

        Assert.Equal(new[] { RoundState.PLAYER_DIED, RoundState.GAME_LOST }, recorder.States.ToArray());
        Assert.True(GamePlayManager.GameIsPaused);
        Assert.Equal("Game Over Panel", game.views.panelManager.CurrentPanel);
        Assert.False(game.levelLoader.GetLevelDetailsbySceneName("Lab_Round_2").completed);

        Object.FindObjectOfType<UIGameOver>().Retry();
        // The retry counts only once a new GamePlayManager, not the old one, has started the game.
        // Its player is back at full life, 100, and one energy unit has been spent.
        Assert.True(EngineHost.RunUntil(() => GameplayScene.Manager() != null && GameplayScene.Manager() != gm && GamePlayManager.GameState == RoundState.GAME_STARTED, 10f));
        Assert.False(GamePlayManager.GameIsPaused);
        Assert.Equal(100f, GameplayScene.Player(GameplayScene.Manager()).LifeValue);
        Assert.Equal(energy - 1, game.gameLoader.GameData.energy_system_units);

        // Main Menu is registered so that Home has a scene to load.
        MenuFixtures.RegisterScenes("Main Menu");
        GameplayScene.Player(GameplayScene.Manager()).OnHit(CanDamageID.ID.Enemy, 1000f, DamageType.NORMAL, 0f, null);
        EngineHost.Run(2.5f);
        Object.FindObjectOfType<UIGameOver>().Home();
        Assert.True(EngineHost.RunUntil(() => EngineHost.ActiveScene == "Main Menu", 5f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PausingFreezesTheRoundAndResumingLetsItGoOn()
    {
        GameManager game = BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
        EnemyBase enemy = gm.SwarmManager.Waves[0].attackingList[0];

        gm.UIManager.gameplayPanel.PauseButtonPressed();
        // 0.5 s lets the pause settle before the enemy's position is captured. After another
        // second it must not have moved.
        EngineHost.Run(0.5f);
        Vector3 frozen = enemy.transform.position;
        EngineHost.Run(1f);

        Assert.Equal("Pause Panel", game.views.panelManager.CurrentPanel);
        Assert.True(GamePlayManager.GameIsPaused);
        Assert.Equal(frozen, enemy.transform.position);

        Object.FindObjectOfType<UIPausePanel>().Resume();
        EngineHost.Run(1f);

        Assert.False(GamePlayManager.GameIsPaused);
        Assert.Null(game.views.panelManager.CurrentPanel);
        // After resuming, the same enemy moves again.
        Assert.NotEqual(frozen, enemy.transform.position);
        Assert.Empty(EngineHost.Exceptions);
    }
}
