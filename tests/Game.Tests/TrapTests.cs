/*
 * Runs two trap levels through the gameplay fixtures and records the round states they pass
 * through. In the Plunge challenge a bridge drops the player into the water, and the round must be
 * lost only some time after the player disappears. In the third tower round a punch starts the
 * traps and the timer, and the round is completed once the timer runs out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTests
{
    [Fact]
    public void DrowningWhenTheBridgeDropsLosesThePlungeChallenge()
    {
        MainMenuScene.Boot();
        Plunge challenge = EnemyFixtures.ChallengePrefab<Plunge>();
        challenge.bridge = EnemyFixtures.BuildBridge(challenge.gameObject, new Vector2(2f, 2f));
        // The bridge stays up for only half a second, so the player falls soon after the start.
        challenge.bridge.stayUpDuration = 0.5f;
        ChallengeSceneManager gm = EnemyFixtures.LoadChallenge("Plunge", challenge);
        Player player = GameplayScene.Player(gm);
        RoundRecorder round = new RoundRecorder();

        EnemyFixtures.StartChallenge();
        // The player disappears within 3 seconds, but the loss is recorded only later, within the
        // next 5 seconds.
        Assert.True(EngineHost.RunUntil(() => !player.gameObject.activeSelf, 3f));
        Assert.DoesNotContain(RoundState.GAME_LOST, round.States);
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_LOST), 5f));

        Assert.Equal("Challenge Failed Popup", MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PunchingTheButtonRunsTheTrapsAndSurvivingTheTimerCompletesTowerRound3()
    {
        GameManager game = BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Tower_Round_3", EnemyFixtures.BuildTrapGauntlet);
        RoundRecorder round = new RoundRecorder();
        Player player = GameplayScene.Player(gm);
        TowerRound3Timer timer = Object.FindObjectOfType<TowerRound3Timer>();
        TrapsManager traps = Object.FindObjectOfType<TrapsManager>();
        // The level data also lists a swarm for this round: it is held back, so that only the traps play.
        foreach (EnemyBase enemy in gm.SwarmManager.Waves.SelectMany(w => w.Enemies))
        {
            enemy.gameObject.SetActive(false);
        }
        Assert.Equal("01:40", timer.roundTimerText.text);
        EngineHost.Run(2f);
        // The timer stands at 01:40 before the punch, and two seconds of waiting do not start it.
        Assert.Equal("01:40", timer.roundTimerText.text);

        player.combat.MeleeAttack(DamageType.NORMAL);
        EngineHost.Run(1.5f);
        Assert.Equal("01:39", timer.roundTimerText.text);
        // After the punch the first trap is off and the second is running. Within 2 more seconds
        // the second trap turns off as well.
        Assert.Equal(new[] { false, true }, traps.trapManagers.Select(t => t.gameObject.activeSelf).ToArray());
        Assert.True(EngineHost.RunUntil(() => !traps.trapManagers[1].gameObject.activeSelf, 2f));
        // Surviving the 100-second timer completes the round. No other state may be recorded, so
        // the player was never lost.
        Assert.True(EngineHost.RunUntil(() => round.States.Contains(RoundState.GAME_COMPLETED), 100f));

        Assert.Equal(new[] { RoundState.GAME_COMPLETED }, round.States.ToArray());
        Assert.Contains("Tower_Round_4", game.levelLoader.GetUnlockedLevels());
        Assert.Empty(EngineHost.Exceptions);
    }
}
