/*
 * Plays three daily challenges from the booted main menu through to their end popup. Each test
 * builds the challenge's prefab with EnemyFixtures.ChallengePrefab, sets its fields, opens it
 * through LoadChallenge, presses Start with StartChallenge, and then advances the engine with
 * EngineHost.Run or RunUntil. It then checks the open popup, the completed flag on
 * challengesLoader, the pause state and that the engine logged no exceptions. The prefab's fields
 * must be set before LoadChallenge, because that call registers this object as the challenge's
 * resource.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void KillingEveryThugInTimeCompletesThugLife()
    {
        GameManager game = MainMenuScene.Boot();
        ThugLife challenge = EnemyFixtures.ChallengePrefab<ThugLife>();
        // Sixty seconds is far beyond the roughly six seconds this test runs, so the timer cannot
        // end the challenge before the thugs die.
        challenge.seconds = 60f;
        ChallengeSceneManager gm = EnemyFixtures.LoadChallenge("ThugLife", challenge);
        // The list is taken before Start, from the entities the swarm manager already holds once
        // the scene is loaded.
        List<EnemyBase> thugs = gm.SwarmManager.ActiveEntities.OfType<EnemyBase>().ToList();

        Assert.Equal("Challenge Panel", game.views.panelManager.CurrentPanel);
        Assert.Equal(3, thugs.Count);
        EnemyFixtures.StartChallenge();
        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        // Lets one second of play pass after Start before any thug is hit.
        EngineHost.Run(1f);
        foreach (EnemyBase thug in thugs)
        {
            // Each thug takes 100 NORMAL damage from the player through OnHit directly.
            EnemyFixtures.Hit(thug, 100f, DamageType.NORMAL);
        }

        // RunUntil reports whether a popup opened within 5 seconds, so a challenge that never ends
        // fails here rather than on the name check below.
        Assert.True(EngineHost.RunUntil(() => MenuFixtures.OpenPopupName() != null, 5f));
        Assert.Equal("Challenge Completed Popup", MenuFixtures.OpenPopupName());
        Assert.True(game.challengesLoader.IsChallengeCompleted("ThugLife"));
        Assert.True(GamePlayManager.GameIsPaused);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FlipEmOffAcceptsFlipKickKillsAndFailsOnAnyOtherKill()
    {
        GameManager game = MainMenuScene.Boot();
        FlipEmOff challenge = EnemyFixtures.ChallengePrefab<FlipEmOff>();
        challenge.timeLimit = 60f;
        ChallengeSceneManager gm = EnemyFixtures.LoadChallenge("FlipEmOff", challenge);
        List<EnemyBase> thugs = gm.SwarmManager.ActiveEntities.OfType<EnemyBase>().ToList();
        EnemyFixtures.StartChallenge();
        EngineHost.Run(1f);

        // A flip-kick kill is accepted: half a second later there is still no popup.
        EnemyFixtures.Hit(thugs[0], 100f, DamageType.FLIP_KICK);
        EngineHost.Run(0.5f);
        Assert.Null(MenuFixtures.OpenPopupName());
        // The failure is checked without running the engine again, so a NORMAL kill must open the
        // failure popup within this Hit call.
        EnemyFixtures.Hit(thugs[1], 100f, DamageType.NORMAL);

        Assert.Equal("Challenge Failed Popup", MenuFixtures.OpenPopupName());
        Assert.True(GamePlayManager.GameIsPaused);
        Assert.False(game.challengesLoader.IsChallengeCompleted("FlipEmOff"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void RocketRampageRainsRocketsOnThePlayerAndSurvivingTheTimeCompletesIt()
    {
        GameManager game = MainMenuScene.Boot();
        RocketRampage challenge = EnemyFixtures.ChallengePrefab<RocketRampage>();
        // A four-second limit with three homing rockets keeps the run short.
        challenge.timeLimit = 4f;
        challenge.numberOfRockets = 3;
        challenge.homming = true;
        // The launcher is a child of the challenge's object and needs a rocket prefab before
        // LoadChallenge registers the challenge.
        challenge.rocketLauncher = EnemyFixtures.Child(challenge.gameObject, "Launcher", typeof(RocketLauncher)).GetComponent<RocketLauncher>();
        challenge.rocketLauncher.rocketPrefab = EngineHost.CreatePrefab("Rocket", typeof(SpriteRenderer));
        ChallengeSceneManager gm = EnemyFixtures.LoadChallenge("RocketRampage", challenge);
        Player player = GameplayScene.Player(gm);
        // The life read before Start is the baseline for the damage check below.
        float life = player.LifeValue;

        EnemyFixtures.StartChallenge();
        // Six seconds leaves room past the four-second limit for the completed popup to open.
        Assert.True(EngineHost.RunUntil(() => MenuFixtures.OpenPopupName() != null, 6f));

        Assert.Equal("Challenge Completed Popup", MenuFixtures.OpenPopupName());
        // Surviving the rockets costs exactly 30 life over the run.
        Assert.Equal(life - 30f, player.LifeValue);
        Assert.True(game.challengesLoader.IsChallengeCompleted("RocketRampage"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
