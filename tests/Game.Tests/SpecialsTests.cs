/*
 * Checks legendary weapon specials, the summoned forms and the round's pickups and hazards against
 * held enemies. StartRound loads a scene, parks the first wave and stands its first thug at a
 * distance; Stand holds any enemy still with 1000 life. StartWith registers a special, and
 * optionally its form, equips it and swaps it into hand, while StartProps loads a plain round with
 * OBROTRA able to pick things up. Each test reads life, state and counter values after set run
 * times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialsTests
{
    GameManager game;
    GamePlayManager gm;
    Player player;

    // A story round with the enemies parked away but the first, which stands still `distance` in front of OBROTRA.
    ThugBrain StartRound(string scene, float distance, System.Action<GameObject> extras = null)
    {
        // extras lets a test place props while the scene loads.
        gm = GameplayScene.Load(scene, extras);
        player = GameplayScene.Player(gm);
        foreach (EnemyBase enemy in gm.SwarmManager.Waves[0].Enemies)
        {
            enemy.isActive = false;
            enemy.transform.position = new Vector3(-11f, -5f, 0f);
        }
        return Stand(gm.SwarmManager.Waves[0].Enemies[0], new Vector3(distance, 0f, 0f));
    }

    static ThugBrain Stand(EnemyBase enemy, Vector3 position)
    {
        ThugBrain thug = (ThugBrain)enemy;
        // Long idle and damage states keep it still, and 1000 life keeps it alive through the
        // test.
        thug.IdleState.idleTime = 100f;
        thug.DamageState.duration = 100f;
        thug.life = 1000f;
        thug.isActive = true;
        thug.StateMachine.ChangeState<EnemyIdleState>();
        thug.transform.position = position;
        return thug;
    }

    // The same with a legendary in hand (its special registered as the weapons pool loads it, and the special form it calls).
    ThugBrain StartWith<T>(string scene, string weapon, float distance, System.Action registerForm = null) where T : SpecialWeapons
    {
        game = BootTests.BootFresh();
        // The special must be registered before the weapon is equipped.
        SpecialsFixtures.RegisterSpecial<T>(weapon);
        if (registerForm != null)
        {
            registerForm();
        }
        game.gameLoader.EquipedWeapon(weapon, 0);
        ThugBrain target = StartRound(scene, distance);
        GameplayScene.Tap("Swap");
        // Swap brings the legendary from slot 0 into hand.
        Assert.Equal(weapon, player.weaponManager.CurrentWeapon.weaponName);
        return target;
    }

    ThugBrain StartProps(float distance, System.Action<GameObject> extras = null)
    {
        game = BootTests.BootFresh();
        ThugBrain target = StartRound("Lab_Round_2", distance, extras);
        // Lets OBROTRA collect pickups in this round.
        SpecialsFixtures.LetObrotraPickUp(gm);
        return target;
    }

    static void HoldAttack(float seconds)
    {
        GameplayScene.Button("Attack", true);
        EngineHost.Run(seconds);
        GameplayScene.Button("Attack", false);
        // One more frame so the release is handled.
        EngineHost.Step(1f / 30f);
    }

    [Fact]
    public void HoldingAttackWithTheDwarfMakerShrinksTheEnemyAndSteppingOnTheDwarfKillsIt()
    {
        ThugBrain target = StartWith<TheDwarfMaker>("Lab_Round_2", "THE DWARF MAKER", 2f);

        HoldAttack(0.5f);

        Assert.IsType<TurnDwarfState>(target.CurrentState);
        Assert.True(player.weaponManager.SpecialWeaponBehaviour.isActive);
        // Firing takes one of the weapon's three charges.
        Assert.Equal(2, player.weaponManager.SpecialWeaponBehaviour.WeaponCharges);
        // RunUntil fails the test if the shrink does not end within two seconds.
        Assert.True(EngineHost.RunUntil(() => target.CurrentState is DwarfBehaviourState, 2f));

        // Half a unit in front is close enough to step on the dwarf.
        target.transform.position = player.transform.position + new Vector3(0.5f, 0f, 0f);
        EngineHost.Step(1f / 30f);
        Assert.IsType<DwarfDeathState>(target.CurrentState);
        // The dwarf drops an active illumi token.
        Assert.Contains(Object.FindObjectsOfType<IllumiPickUp>(), t => t.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ALegendarySpecialDoesNotFireInABossRound()
    {
        game = BootTests.BootFresh();
        SpecialsFixtures.RegisterSpecial<TheDwarfMaker>("THE DWARF MAKER");
        game.gameLoader.EquipedWeapon("THE DWARF MAKER", 0);
        GameplayScene.Load("GamesCon_Round_3");
        gm = GameplayScene.Load("GamesCon_Round_3");
        player = GameplayScene.Player(gm);
        // The round is already under way, so the special is tested in play.
        Assert.Equal(RoundState.GAME_STARTED, GamePlayManager.GameState);
        GameplayScene.Tap("Swap");

        GameplayScene.Button("Attack", true);
        EngineHost.Run(0.5f);

        Assert.IsNotType<PlayerSpecialWeaponAttackState>(player.CurrentState);
        Assert.False(player.weaponManager.SpecialWeaponBehaviour.isActive);
        // Nothing fires and all three charges remain.
        Assert.Equal(3, player.weaponManager.SpecialWeaponBehaviour.WeaponCharges);
        GameplayScene.Button("Attack", false);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheCockSockSummonsTheGiantCockWhoFightsThenLeavesAndObrotraReturns()
    {
        // registerForm makes the giant cock available before the round loads.
        ThugBrain target = StartWith<CockSock>("Lab_Round_2", "COCK SOCK", 6f, () => SpecialsFixtures.RegisterCock());

        HoldAttack(0.5f);
        EngineHost.Run(1f);
        GiantCock cock = Assert.IsType<GiantCock>(gm.PlayerManager.Player);
        Assert.True(PlayerManager.IsTransformationOn);
        // The summon pauses the game while the cock arrives.
        Assert.True(GamePlayManager.GameIsPaused);
        EngineHost.Run(2f);
        // Two seconds on, play resumes with the cock in control.
        Assert.False(GamePlayManager.GameIsPaused);
        Assert.True(cock.isActive);

        // Its own controls: the joystick walks the cock, attack pecks what is in front
        Vector3 from = cock.transform.position;
        EngineHost.SetAxis("Horizontal", -1f);
        EngineHost.Run(0.5f);
        EngineHost.SetAxis("Horizontal", 0f);
        Assert.True(cock.transform.position.x < from.x);
        // After walking left the cock faces left, so the target is put 3 units that way.
        target.transform.position = cock.transform.position + new Vector3(-3f, 0f, 0f);
        GameplayScene.Tap("Attack");
        EngineHost.Run(0.5f);
        // A peck deals 50.
        Assert.Equal(1000f - 50f, target.life);

        // After 15 seconds the cock leaves and OBROTRA is back in play.
        EngineHost.Run(15f);
        Assert.Same(player, gm.PlayerManager.Player);
        Assert.False(PlayerManager.IsTransformationOn);
        Assert.False(cock.gameObject.activeSelf);
        Assert.True(player.isActive);
        Assert.True(player.gameObject.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AsmundsAxeRaisesHisGhostWhileObrotraPlaysDeadThenObrotraGetsUp()
    {
        ThugBrain target = StartWith<AsmundAxe>("Lab_Round_2", "ASMUND", 6f, () => SpecialsFixtures.RegisterAsmund());
        // Adds an event 0.2 seconds into the throw animation that fires the melee attack trigger.
        EngineHost.AddAnimationEvent(player.GetComponentInChildren<Animator>(), "ThrowReverseWeapon", 0.2f, "AnimationTrigger", AnimationEvents.MELEE_ATTACK);

        HoldAttack(0.5f);
        EngineHost.Run(2f);
        Asmund asmund = Assert.IsType<Asmund>(gm.PlayerManager.Player);
        Assert.True(asmund.IsSummoned);
        // OBROTRA plays dead while Asmund's ghost fights.
        Assert.IsType<PlayerFakeDeathState>(player.CurrentState);
        Assert.True(PlayerManager.IsTransformationOn);

        GameplayScene.Tap("Attack");
        EngineHost.Run(0.5f);
        // Asmund hits for 40.
        Assert.Equal(1000f - 40f, target.life);

        EngineHost.Run(8f);
        Assert.Same(player, gm.PlayerManager.Player);
        Assert.False(PlayerManager.IsTransformationOn);
        Assert.False(asmund.gameObject.activeSelf);
        // OBROTRA gets up where Asmund ended, within half a unit.
        Assert.True(Vector2.Distance(asmund.transform.position, player.transform.position) < 0.5f);
        Assert.True(player.isActive);
        // He is back to moving.
        Assert.IsType<PlayerMoveState>(player.CurrentState);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AKilledEnemyDropsAnIllumiTokenThatRaisesTheCounterWhenPickedUp()
    {
        ThugBrain target = StartProps(6f);
        int illumi = game.gameLoader.GameData.currentIllumi;
        int reward = game.amazonManager.configHandler.Configuration.kill_reward;

        // 1000 damage exactly uses up the target's 1000 life.
        target.OnHit(CanDamageID.ID.Player, 1000f, DamageType.NORMAL, 0f, null);
        EngineHost.Step(1f / 30f);
        // Single fails unless the kill left exactly one active token.
        IllumiPickUp token = Object.FindObjectsOfType<IllumiPickUp>().Single(t => t.gameObject.activeSelf);
        // Nothing is counted until the token is picked up.
        Assert.Equal(illumi, game.gameLoader.GameData.currentIllumi);

        player.transform.position = token.transform.position;
        EngineHost.Run(0.5f);

        // A positive reward makes the equality below prove the counter rose.
        Assert.True(reward > 0);
        Assert.Equal(illumi + reward, game.gameLoader.GameData.currentIllumi);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PunchingACrateBreaksItAndDropsIllumiOrHealth()
    {
        // The target waits 8 units behind; the crate stands 2 units in front.
        StartProps(-8f, extras => SpecialsFixtures.Prop<LevelItem>(extras, "Crate", new Vector3(2f, 0f, 0f)).canBeDestroyed = true);
        LevelItem crate = Object.FindObjectOfType<LevelItem>();
        // Destroyable crates count among the round's active entities.
        Assert.Contains(crate, gm.SwarmManager.ActiveEntities);

        GameplayScene.Tap("Attack");
        EngineHost.Run(0.5f);

        // Breaking removes the crate from them.
        Assert.DoesNotContain(crate, gm.SwarmManager.ActiveEntities);
        PickUpBase drop = Object.FindObjectsOfType<PickUpBase>().Single(p => p.gameObject.activeSelf);
        // The drop lands where the crate stood, to 0 decimal places.
        Assert.Equal(2f, drop.transform.position.x, 0);
        EngineHost.Run(2f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.True(crate == null);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ABurstBarrelExplodesAndHurtsEveryoneAroundIt()
    {
        ThugBrain target = StartProps(3.5f, extras =>
        {
            ExplodingBarrel barrel = SpecialsFixtures.Prop<ExplodingBarrel>(extras, "Barrel", new Vector3(2f, 0f, 0f));
            barrel._ownerId = CanDamageID.ID.Trap;
            barrel.radius = 3f;
            // Radius 3 and damage 20 for the explosion checked below.
            barrel.damage = 20f;
        });
        // At x 9 the second thug is seven units from the barrel, outside its radius.
        ThugBrain away = Stand(gm.SwarmManager.Waves[0].Enemies[1], new Vector3(9f, 0f, 0f));

        GameplayScene.Tap("Attack");
        EngineHost.Run(1f);
        // One second after the punch the barrel has not yet exploded.
        Assert.Equal(100f, player.LifeValue);
        float life = target.life;
        EngineHost.Run(2f);

        // OBROTRA, 2 units from the barrel, and the target, 1.5, each lose 20: 100 → 80 and life →
        // life - 20.
        Assert.Equal(80f, player.LifeValue);
        Assert.Equal(life - 20f, target.life);
        // The thug outside the radius keeps 1000.
        Assert.Equal(1000f, away.life);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void StayingInTheFloatingPoopyPieHurtsAfterThreeSeconds()
    {
        StartProps(-8f, extras =>
        {
            FloatingPoopyPieLevel pie = SpecialsFixtures.Prop<FloatingPoopyPieLevel>(extras, "Floating Poopy Pie", new Vector3(1f, 0f, 0f));
            // Held still one unit in front of OBROTRA.
            pie.moveSpeed = 0f;
            pie._ownerId = CanDamageID.ID.Trap;
            pie.collider2d = pie.gameObject.AddComponent<CircleCollider2D>();
            // A trigger circle that notices the player's feet circle.
            pie.collider2d.isTrigger = true;
            pie.redArea = SpecialsFixtures.Child(pie.gameObject, "Red Area");
        });
        // The feet circle on the player's root that the hazards look for
        player.gameObject.AddComponent<CircleCollider2D>();

        EngineHost.Run(2.8f);
        // No damage through 2.8 seconds.
        Assert.Equal(100f, player.LifeValue);
        EngineHost.Run(0.4f);
        // At the three-second mark it deals 5: 100 → 95.
        Assert.Equal(95f, player.LifeValue);
        EngineHost.Run(3f);
        // Three more seconds deal 5 more: 95 → 90.
        Assert.Equal(90f, player.LifeValue);
        Assert.Empty(EngineHost.Exceptions);
    }
}
