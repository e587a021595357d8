/*
 * Daily challenge rule tests. Each one boots the main menu, builds a challenge prefab and tunes
 * its public fields, then starts it through ChallengeRulesFixtures.Start. It then kills enemies or
 * breaks props with EnemyFixtures.Hit and checks which end popup opens. Start returns the enemies
 * listed before the Start press, so thugs[0] and thugs[1] are the first two in the swarm's order.
 * Outcome polls until a popup opens, while a direct MenuFixtures.OpenPopupName call checks only
 * the current state right after a hit. Where a result is saved, IsChallengeCompleted is checked
 * against the popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The daily challenges' own rules (gameplay jobs G33–G35), beyond ChallengeTests and TrapTests.
public class ChallengeRulesTests
{
    /// <summary>
    /// These are the popup names the challenge scene opens on success and on failure, as returned
    /// by Outcome and OpenPopupName.
    /// </summary>
    const string Completed = "Challenge Completed Popup";
    const string Failed = "Challenge Failed Popup";

    [Fact]
    public void TimedOutFailsWhenTheClockRunsOutWithAnEnemyStanding()
    {
        GameManager game = MainMenuScene.Boot();
        TimedOut challenge = EnemyFixtures.ChallengePrefab<TimedOut>();
        challenge.timeLimit = 3f;
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(challenge, out gm);
        ChallengeTimer timer = Object.FindObjectOfType<ChallengeTimer>();
        // Skip(1) spares the first thug, so an enemy is still standing when the 3-second limit
        // runs out.
        foreach (EnemyBase thug in thugs.Skip(1))
        {
            EnemyFixtures.Hit(thug, 100f, DamageType.NORMAL);
        }

        // Start already ran one of the 3 seconds, so the timer reads 2. After the failure popup it
        // reads 0, and the challenge is not saved as completed.
        Assert.Equal("2", timer.timerComponent.text);
        Assert.Equal(Failed, ChallengeRulesFixtures.Outcome());
        Assert.Equal("0", timer.timerComponent.text);
        Assert.False(game.challengesLoader.IsChallengeCompleted("TimedOut"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FeelingSluggishSlowsThePlayerToTheGivenShareOfHisSpeed()
    {
        MainMenuScene.Boot();
        FeelingSluggish challenge = EnemyFixtures.ChallengePrefab<FeelingSluggish>();
        // With speedModifier 50, one second of full right input must move the player 2.5 units,
        // compared to one decimal place.
        challenge.speedModifier = 50f;
        challenge.timeLimit = 60f;
        ChallengeSceneManager gm;
        ChallengeRulesFixtures.Start(challenge, out gm);
        Player player = GameplayScene.Player(gm);
        float x = player.transform.position.x;

        EngineHost.SetAxis("Horizontal", 1f);
        EngineHost.Run(1f);
        // The axis is set back to 0 right after the run, so later frames add nothing to the
        // measured distance.
        EngineHost.SetAxis("Horizontal", 0f);

        Assert.Equal(2.5f, player.transform.position.x - x, 1);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CantDodgeThisTakesAwayTheDodgeAndSwapButtonsForTheWholeFight()
    {
        GameManager game = MainMenuScene.Boot();
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(EnemyFixtures.ChallengePrefab<CantDodgeThis>(), out gm);
        UIControlsManager controls = gm.UIManager.gameplayPanel.controls;

        // Both hand layouts are checked: action and weapon swap are disabled on each, while attack
        // stays enabled.
        foreach (UIMobileControls side in new[] { controls.leftHandControls, controls.rightHandControls })
        {
            Assert.False(side.action.enabled);
            Assert.False(side.weaponSwap.enabled);
            Assert.True(side.attack.enabled);
        }
        // Killing every thug with those controls still completes the challenge and saves it.
        foreach (EnemyBase thug in thugs)
        {
            EnemyFixtures.Hit(thug, 100f, DamageType.NORMAL);
        }
        Assert.Equal(Completed, ChallengeRulesFixtures.Outcome());
        Assert.True(game.challengesLoader.IsChallengeCompleted("CantDodgeThis"));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>
    /// Each kill-by-means challenge gets one kill with its own damage type and then one NORMAL
    /// kill. The first kill must leave no popup after half a second. The second must open the
    /// failure popup at once and leave the game paused.
    /// </summary>
    [Theory]
    [InlineData(typeof(ShockingPerformance), DamageType.ELECTRICITY)]
    [InlineData(typeof(TearGas), DamageType.CHARGE_ATTACK)]
    [InlineData(typeof(BarrelBlast), DamageType.EXPLOSION)]
    public void KillByMeansChallengesAcceptTheirMeansAndFailOnAPlainKill(System.Type kind, DamageType means)
    {
        MainMenuScene.Boot();
        DailyChallenge challenge = (DailyChallenge)EngineHost.CreatePrefab(kind.Name, kind).GetComponent(kind);
        // BarrelBlast needs a barrel prefab and a count before Start, so it gets three test props;
        // the other kinds run with their prefab's own settings.
        BarrelBlast barrels = challenge as BarrelBlast;
        if (barrels != null)
        {
            barrels.barrelPrefab = ChallengeRulesFixtures.Prop("Barrel");
            barrels.numberOfBarrels = 3;
        }
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(challenge, out gm);

        EnemyFixtures.Hit(thugs[0], 100f, means);
        EngineHost.Run(0.5f);
        Assert.Null(MenuFixtures.OpenPopupName());
        EnemyFixtures.Hit(thugs[1], 100f, DamageType.NORMAL);

        Assert.Equal(Failed, MenuFixtures.OpenPopupName());
        Assert.True(GamePlayManager.GameIsPaused);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BarrelBlastRollsInANewBarrelWhenOneBreaksSoTheMinimumStaysReady()
    {
        MainMenuScene.Boot();
        BarrelBlast challenge = EnemyFixtures.ChallengePrefab<BarrelBlast>();
        challenge.barrelPrefab = ChallengeRulesFixtures.Prop("Barrel");
        challenge.numberOfBarrels = 3;
        // With numberOfBarrels and minimumNumberOfBarrels both at 3, breaking one barrel must
        // still leave three active. The broken one is not among them, so a new one has taken its
        // place.
        challenge.minimumNumberOfBarrels = 3;
        ChallengeSceneManager gm;
        ChallengeRulesFixtures.Start(challenge, out gm);
        List<LevelItem> barrels = gm.SwarmManager.ActiveEntities.OfType<LevelItem>().ToList();
        Assert.Equal(3, barrels.Count);

        // One point of damage is enough to break a test barrel.
        EnemyFixtures.Hit(barrels[0], 1f, DamageType.NORMAL);

        List<LevelItem> standing = gm.SwarmManager.ActiveEntities.OfType<LevelItem>().ToList();
        Assert.Equal(3, standing.Count);
        Assert.DoesNotContain(barrels[0], standing);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WeaponFinisherPutsTheKatanaOnTheWheelAndFailsOnABareHandedKill()
    {
        MainMenuScene.Boot();
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(EnemyFixtures.ChallengePrefab<WeaponFinisher>(), out gm);
        Player player = GameplayScene.Player(gm);

        // The player starts unarmed. The first Swap tap equips the KATANA, and the second returns
        // him to bare hands.
        Assert.Null(player.weaponManager.CurrentWeapon);
        GameplayScene.Tap("Swap");
        Assert.Equal("KATANA", player.weaponManager.CurrentWeapon.weaponName);
        // A kill with the katana equipped opens no popup, while the later bare-handed kill fails
        // the challenge.
        EnemyFixtures.Hit(thugs[0], 100f, DamageType.NORMAL);
        EngineHost.Run(0.5f);
        Assert.Null(MenuFixtures.OpenPopupName());
        GameplayScene.Tap("Swap");
        Assert.Null(player.weaponManager.CurrentWeapon);
        EnemyFixtures.Hit(thugs[1], 100f, DamageType.NORMAL);

        Assert.Equal(Failed, MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BeastBashCountsKillsInBeastFormAndFailsOnAKillByObrotra()
    {
        MainMenuScene.Boot();
        BeastBash challenge = EnemyFixtures.ChallengePrefab<BeastBash>();
        challenge.seconds = 60f;
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(challenge, out gm);

        // Filling the beast bar to 100 and waiting 1.5 seconds puts OBROTRA in BEAST state, so the
        // first kill opens no popup.
        gm.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(100f);
        EngineHost.Run(1.5f);
        Assert.Equal(OBROTRAState.BEAST, PlayerManager.StateOfOBROTRA);
        EnemyFixtures.Hit(thugs[0], 100f, DamageType.NORMAL);
        // The test waits up to 15 seconds for the transformation to end, so the second kill is
        // made outside beast form and fails.
        Assert.True(EngineHost.RunUntil(() => !PlayerManager.IsTransformationOn, 15f));
        Assert.Null(MenuFixtures.OpenPopupName());
        EnemyFixtures.Hit(thugs[1], 100f, DamageType.NORMAL);

        Assert.Equal(Failed, MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(0.5f, Completed)]
    [InlineData(1.5f, Failed)]
    public void DoubleDamageWantsBothKillsWithinASecond(float gap, string outcome)
    {
        GameManager game = MainMenuScene.Boot();
        ChallengeSceneManager gm;
        List<EnemyBase> thugs = ChallengeRulesFixtures.Start(EnemyFixtures.ChallengePrefab<DoubleDamage>(), out gm);
        // DoubleDamage spawns exactly two thugs, and only the gap between their kills differs
        // between the two cases.
        Assert.Equal(2, thugs.Count);

        EnemyFixtures.Hit(thugs[0], 100f, DamageType.NORMAL);
        EngineHost.Run(gap);
        // After the 1.5-second gap the failure popup may already be open, and the second kill is
        // then skipped. Half a second is short enough that both kills complete the challenge.
        if (MenuFixtures.OpenPopupName() == null)
        {
            EnemyFixtures.Hit(thugs[1], 100f, DamageType.NORMAL);
        }

        Assert.Equal(outcome, ChallengeRulesFixtures.Outcome());
        Assert.Equal(outcome == Completed, game.challengesLoader.IsChallengeCompleted("DoubleDamage"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(false, Completed)]
    [InlineData(true, Failed)]
    public void DontSpankTheMonkeyIsWonOnTheThugsAndLostOnAMonkey(bool spankAMonkey, string outcome)
    {
        GameManager game = MainMenuScene.Boot();
        ChallengeSceneManager gm;
        List<EnemyBase> enemies = ChallengeRulesFixtures.Start(EnemyFixtures.ChallengePrefab<DontSpankTheMonkey>(), out gm);
        // The two enemies named Makeup Monkey are the ones to spare.
        List<EnemyBase> monkeys = enemies.Where(e => e.Name == "Makeup Monkey").ToList();
        Assert.Equal(2, monkeys.Count);

        // A single monkey kill fails. Killing every other enemy while leaving both monkeys
        // completes and saves the challenge.
        if (spankAMonkey)
        {
            EnemyFixtures.Hit(monkeys[0], 100f, DamageType.NORMAL);
        }
        else
        {
            foreach (EnemyBase thug in enemies.Except(monkeys))
            {
                EnemyFixtures.Hit(thug, 100f, DamageType.NORMAL);
            }
        }

        Assert.Equal(outcome, ChallengeRulesFixtures.Outcome());
        Assert.Equal(!spankAMonkey, game.challengesLoader.IsChallengeCompleted("DontSpankTheMonkey"));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CantTouchThisFailsOnTheFirstHitThePlayerTakes()
    {
        MainMenuScene.Boot();
        ChallengeSceneManager gm;
        ChallengeRulesFixtures.Start(EnemyFixtures.ChallengePrefab<CantTouchThis>(), out gm);
        Assert.Null(MenuFixtures.OpenPopupName());

        // One point of damage tagged as coming from an enemy is enough, and the failure popup is
        // open right after the hit.
        EnemyFixtures.Hit(GameplayScene.Player(gm), 1f, DamageType.NORMAL, CanDamageID.ID.Enemy);

        Assert.Equal(Failed, MenuFixtures.OpenPopupName());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void SuchADrainDrainsThePlayersHealthAndFailsWhenItIsGone()
    {
        MainMenuScene.Boot();
        SuchADrain challenge = EnemyFixtures.ChallengePrefab<SuchADrain>();
        challenge.totalTime = 4f;
        ChallengeSceneManager gm;
        ChallengeRulesFixtures.Start(challenge, out gm);
        Player player = GameplayScene.Player(gm);

        // With totalTime 4 and the one second Start already ran, life sits between 73 and 75. One
        // more second brings it to 48–50, a drop of about 25 per second. The remainder runs out
        // about two seconds later, inside Outcome's 3-second wait.
        Assert.InRange(player.LifeValue, 73f, 75f);
        EngineHost.Run(1f);
        Assert.InRange(player.LifeValue, 48f, 50f);
        Assert.Null(MenuFixtures.OpenPopupName());

        Assert.Equal(Failed, ChallengeRulesFixtures.Outcome(3f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(2, Completed)]
    [InlineData(1, Failed)]
    public void SmashySmashyWantsEveryCrateBrokenBeforeTheTimeRunsOut(int broken, string outcome)
    {
        GameManager game = MainMenuScene.Boot();
        SmashySmashy challenge = EnemyFixtures.ChallengePrefab<SmashySmashy>();
        challenge.cratePrefab = ChallengeRulesFixtures.Prop("Crate");
        challenge.numberOfCrates = 2;
        // There are two crates and 3 seconds, and each crate breaks from one point of damage.
        challenge.seconds = 3f;
        ChallengeSceneManager gm;
        ChallengeRulesFixtures.Start(challenge, out gm);
        List<LevelItem> crates = gm.SwarmManager.ActiveEntities.OfType<LevelItem>().ToList();
        Assert.Equal(2, crates.Count);

        // Breaking both crates completes the challenge. Breaking one lets the time run out, and
        // Outcome's default 5-second wait covers that.
        foreach (LevelItem crate in crates.Take(broken))
        {
            EnemyFixtures.Hit(crate, 1f, DamageType.NORMAL);
        }

        Assert.Equal(outcome, ChallengeRulesFixtures.Outcome());
        Assert.Equal(outcome == Completed, game.challengesLoader.IsChallengeCompleted("SmashySmashy"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
