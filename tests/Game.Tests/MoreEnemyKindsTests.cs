/*
 * Runs each enemy kind through its life in Lab Round 2, one test per kind: it spawns the enemy
 * alone, steps the engine until the expected states, collider changes and hits on the player
 * appear, then kills it and checks that the engine logged no exceptions. SpawnAlone sets up every
 * test in the same order: a fresh boot, the scene loaded with the fixture overlays, a Recorder
 * created before the spawn, a fixed spawn side and fixed dice, then one enemy spawned with the
 * round cleared around it. Tests read each brain's CurrentState and public fields and wait with
 * EngineHost.RunUntil, whose second argument is a time limit in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MoreEnemyKindsTests
{
    /// <summary>
    /// Records, in arrival order, the enemies whose death event fires and the damage type of each
    /// hit on the player, so a test can check both who died and the exact sequence of hits.
    /// </summary>
    class Recorder : EventListener
    {
        public List<EnemyBase> Died = new List<EnemyBase>();
        public List<DamageType> PlayerHits = new List<DamageType>();

        public Recorder()
        {
            // The cast is needed because the handler receives the general event type; a died event
            // with no enemy would add a null entry.
            Eve.Listen<E_EnemyDied>(e => Died.Add((e as E_EnemyDied).enemy), this);
            // The event is reached through the Player type, so it reports hits on whichever player
            // the scene holds, including one spawned after this subscription.
            Player.Event_PlayerGot_Hit_By_Damage_Type += t => PlayerHits.Add(t);
        }
    }

    // Lab Round 2 with only the given kind in it, come in from the right.
    static T SpawnAlone<T>(Func<T> register, out GamePlayManager gm, out Recorder recorder) where T : EnemyBase
    {
        // A fresh boot per test, so nothing from an earlier test's scene or events carries over.
        BootTests.BootFresh();
        gm = GameplayScene.Load("Lab_Round_2", EnemyKindsFixtures.BuildOverlays);
        // Built before the enemy spawns, so hits and deaths from the very first frame are caught.
        recorder = new Recorder();
        EnemyKindsFixtures.SpawnFrom(gm, SpawnSides.RIGHT);
        EnemyKindsFixtures.FixDice();
        // Asks for one enemy and takes element 0; the cast throws if the register function builds
        // a different kind than T.
        T enemy = (T)gm.Spawner.SpawnEnemies(register(), 1)[0];
        EnemyKindsFixtures.ClearRound(gm, enemy);
        return enemy;
    }

    [Fact]
    public void AnEvilDoctorTeleportsInAndAtLowHealthTeleportsAcrossTheScreenUntouchableWhileGone()
    {
        GamePlayManager gm;
        Recorder recorder;
        EvilDoctorBrain doctor = SpawnAlone(MoreEnemyKindsFixtures.RegisterDoctor, out gm, out recorder);
        Bounds floor = gm.ActiveArea.PlayerBounds;

        // The doctor enters teleporting with its first collider off, so it cannot be hit until the
        // intro ends.
        Assert.IsType<TeleportIntro>(doctor.CurrentState);
        Assert.False(doctor.Colliders[0].enabled);
        // One frame at 30 fps is enough for it to stand inside the player's floor bounds.
        EngineHost.Step(1f / 30f);
        Assert.InRange(doctor.transform.position.x, floor.min.x, floor.max.x);
        Assert.InRange(doctor.transform.position.y, floor.min.y, floor.max.y);
        Assert.True(EngineHost.RunUntil(() => !(doctor.CurrentState is TeleportIntro), 2f));
        Assert.True(doctor.Colliders[0].enabled);

        CameraFollow follow = gm.CameraManager.CameraFollow;
        // Placed one unit inside the camera's right limit, so the teleport across the screen lands
        // near the left limit, which is checked below as Min.x + 3 to three decimals.
        doctor.transform.position = new Vector3(follow.Max.x - 1f, 0f, 0f);
        // A 25-point hit is the low-health trigger that starts the teleport and turns the feet
        // collider off.
        EnemyFixtures.Hit(doctor, 25f, DamageType.NORMAL);
        Assert.IsType<EvilDoctorTeleport>(doctor.CurrentState);
        Assert.False(doctor.feetCollider.enabled);
        // Hit again while gone; life must stay at 15, so this 10 is not expected to land.
        EnemyFixtures.Hit(doctor, 10f, DamageType.NORMAL);
        Assert.Equal(15f, doctor.life);
        Assert.True(EngineHost.RunUntil(() => !doctor.TeleportState.IsTeleporting, 3f));
        Assert.Equal(follow.Min.x + 3f, doctor.transform.position.x, 3);
        Assert.True(EngineHost.RunUntil(() => !(doctor.CurrentState is EvilDoctorTeleport), 3f));
        Assert.True(doctor.feetCollider.enabled);

        // After the teleport it is hittable again: 5 takes it from 15 to 10 and puts it in the
        // damage state, then 10 more brings it to 0.
        EnemyFixtures.Hit(doctor, 5f, DamageType.NORMAL);
        Assert.IsType<EnemyDamageState>(doctor.CurrentState);
        EnemyFixtures.Hit(doctor, 10f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(doctor), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AMasterChefThrowsAGrenadeThatFliesToThePlayerAndBlowsUpAndShootsAlongHisLane()
    {
        GamePlayManager gm;
        Recorder recorder;
        MasterChefBrain chef = SpawnAlone(MoreEnemyKindsFixtures.RegisterMasterChef, out gm, out recorder);
        Player player = GameplayScene.Player(gm);
        // The pool holds three grenades; passing true includes the inactive ones, so the array is
        // complete before any throw.
        MasterChefGrenade[] grenades = chef.ThrowGrenadeState.grenadesPool.GetComponentsInChildren<MasterChefGrenade>(true);
        Assert.Equal(3, grenades.Length);
        MasterChefGrenade thrown = null;
        // As a side effect, stores the first active grenade in thrown, so the later lines can
        // follow the one actually in flight.
        Func<bool> throws = () => (thrown = Array.Find(grenades, g => g.gameObject.activeSelf)) != null;

        // OBROTRA runs off: while he is out of the chef's throw distance no grenade flies.
        EngineHost.SetAxis("Horizontal", -1f);
        // With the player walking left for 3 seconds, no grenade may become active.
        Assert.False(EngineHost.RunUntil(throws, 3f));
        EngineHost.SetAxis("Horizontal", 0f);
        Assert.True(EngineHost.RunUntil(throws, 30f));
        // Earlier hits are dropped, so the assertions below count only what follows the throw.
        recorder.PlayerHits.Clear();
        // A thrown grenade is unparented from its pool.
        Assert.Null(thrown.transform.parent);
        // It must come within 0.2 units of the player before anything hits him, then explode
        // within a second with exactly one EXPLOSION hit.
        Assert.True(EngineHost.RunUntil(() => Vector3.Distance(thrown.transform.position, player.transform.position) < 0.2f, 1f));
        Assert.Empty(recorder.PlayerHits);
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 1f));
        Assert.Equal(new[] { DamageType.EXPLOSION }, recorder.PlayerHits.ToArray());

        // The lane shot is recorded as a NORMAL hit, unlike the grenade's EXPLOSION.
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Contains(DamageType.NORMAL), 30f));

        EnemyFixtures.Hit(chef, 50f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(chef), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASecurityDroidWalksAtThePlayerShieldedAndBumpsHimUntilItMalfunctionsAndCanBeBeaten()
    {
        GamePlayManager gm;
        Recorder recorder;
        // The type name is spelled as the brain class declares it.
        SecuirtyDroidBrain droid = SpawnAlone(MoreEnemyKindsFixtures.RegisterDroid, out gm, out recorder);

        Assert.IsType<JumpEntryState>(droid.CurrentState);
        Assert.True(EngineHost.RunUntil(() => droid.CurrentState is SecurityDroidWalk, 5f));
        // A hit while it walks shielded takes 10 off, leaving 30, but does not interrupt the walk.
        EnemyFixtures.Hit(droid, 10f, DamageType.NORMAL);
        Assert.Equal(30f, droid.life);
        Assert.IsType<SecurityDroidWalk>(droid.CurrentState);
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 4f));
        Assert.Equal(DamageType.NORMAL, recorder.PlayerHits[0]);

        Assert.True(EngineHost.RunUntil(() => droid.CurrentState is SecurityDroidMalfunction, 5f));
        // While malfunctioning, the block collider's BoxCollider2D is off.
        Assert.False(droid.droidWalk.blockCollider.GetComponent<BoxCollider2D>().enabled);
        // During the malfunction a hit both costs 10 (30 to 20) and starts the damage state.
        EnemyFixtures.Hit(droid, 10f, DamageType.NORMAL);
        Assert.Equal(20f, droid.life);
        Assert.IsType<EnemyDamageState>(droid.CurrentState);
        // A second hit inside the damage state leaves life at 20.
        EnemyFixtures.Hit(droid, 10f, DamageType.NORMAL);
        Assert.Equal(20f, droid.life);
        // The droid recovers to walking within 2 seconds and malfunctions again within 7; the
        // final 20 covers all 20 that remain.
        Assert.True(EngineHost.RunUntil(() => droid.CurrentState is SecurityDroidWalk, 2f));
        Assert.True(EngineHost.RunUntil(() => droid.CurrentState is SecurityDroidMalfunction, 7f));
        EnemyFixtures.Hit(droid, 20f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(droid), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACameraBotHoversOverThePlayerDropsItsCameraOnHimAndCanOnlyBeHitWhileItIsStuck()
    {
        GamePlayManager gm;
        Recorder recorder;
        CameraBotBrain bot = SpawnAlone(MoreEnemyKindsFixtures.RegisterCameraBot, out gm, out recorder);
        Player player = GameplayScene.Player(gm);

        Assert.IsType<CameraBotMovement>(bot.CurrentState);
        float start = Vector3.Distance(bot.transform.position, player.transform.position);
        // Hits go through the bot's throwableDamager rather than the brain; this one leaves 20
        // life while the bot moves.
        EnemyFixtures.Hit(bot.throwableDamager, 5f, DamageType.NORMAL);
        Assert.Equal(20f, bot.life);
        Assert.True(EngineHost.RunUntil(() => bot.CurrentState is CameraBotDrop, 5f));
        // Distance to the player must be smaller at drop time than at spawn, which shows it closed
        // in before dropping.
        Assert.True(Vector3.Distance(bot.transform.position, player.transform.position) < start);
        Assert.True(EngineHost.RunUntil(() => bot.CurrentState is CameraBotVunerable, 3f));
        // The drop lands on the player exactly once, as a NORMAL hit.
        Assert.Equal(new[] { DamageType.NORMAL }, recorder.PlayerHits.ToArray());

        // While vulnerable, a 5-point hit takes life from 20 to 15.
        EnemyFixtures.Hit(bot.throwableDamager, 5f, DamageType.NORMAL);
        Assert.Equal(15f, bot.life);
        Assert.True(EngineHost.RunUntil(() => bot.CurrentState is CameraBotMovement, 5f));
        // Once it moves again, the drop object hangs 6 units above the bot, checked to three
        // decimals.
        Assert.Equal(bot.transform.position.y + 6f, bot.dropState.dropObject.position.y, 3);
        // The same 5-point hit while it moves leaves life at 15.
        EnemyFixtures.Hit(bot.throwableDamager, 5f, DamageType.NORMAL);
        Assert.Equal(15f, bot.life);

        Assert.True(EngineHost.RunUntil(() => bot.CurrentState is CameraBotVunerable, 8f));
        // 20 points is more than the 15 left.
        EnemyFixtures.Hit(bot.throwableDamager, 20f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(bot), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnAssassinTakesItsRangeAndItsThrowFrameSendsAKnifeAlongItsLaneIntoThePlayer()
    {
        GamePlayManager gm;
        Recorder recorder;
        AssasinBrain assassin = SpawnAlone(MoreEnemyKindsFixtures.RegisterAssassin, out gm, out recorder);
        Player player = GameplayScene.Player(gm);
        // The assassin's pooled knives; the test follows the first one.
        ThrowingWeapon[] knives = assassin.RangeAttackState.projectilePool.GetComponentsInChildren<ThrowingWeapon>(true);
        // Saved so the knife's damage can be read as a drop: 8 points.
        float life = player.LifeValue;

        Assert.IsType<EnemyGoToRangeAttackPosition>(assassin.CurrentState);
        Assert.True(EngineHost.RunUntil(() => assassin.CurrentState is EnemyRangeAttackState, 8f));
        Assert.True(EngineHost.RunUntil(() => knives[0].gameObject.activeSelf, 1f));
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 3f));
        Assert.Equal(life - 8f, player.LifeValue);
        // A knife that hits the player is deactivated and returned to the pool.
        Assert.False(knives[0].gameObject.activeSelf);

        EnemyFixtures.Hit(assassin, 30f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(assassin), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnEliteAssassinJumpsInWithAStoreWeaponInHandAndStrikesThePlayerUpClose()
    {
        GamePlayManager gm;
        Recorder recorder;
        EliteAssasinBrain elite = SpawnAlone(MoreEnemyKindsFixtures.RegisterEliteAssassin, out gm, out recorder);
        Player player = GameplayScene.Player(gm);

        Assert.IsType<JumpEntryState>(elite.CurrentState);
        // A sprite in the left hand slot from the start is the store weapon it carries in.
        Assert.NotNull(elite.MeleeState.leftHandSlot.sprite);
        Assert.True(EngineHost.RunUntil(() => elite.CurrentState is EliteAssasinAttack, 10f));
        // When the attack begins, the horizontal gap to the player is at most the melee
        // AttackDistance.
        Assert.InRange(Mathf.Abs(elite.transform.position.x - player.transform.position.x), 0f, elite.MeleeState.AttackDistance);
        // One landed strike raises HitCounter to 1 and records one NORMAL hit.
        Assert.True(EngineHost.RunUntil(() => elite.MeleeState.HitCounter == 1, 2f));
        Assert.Equal(new[] { DamageType.NORMAL }, recorder.PlayerHits.ToArray());

        EnemyFixtures.Hit(elite, 40f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(elite), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASecurityGuardRidesAcrossThePlayersLaneRunningHimOverStopsAWhileAndRidesAgain()
    {
        GamePlayManager gm;
        Recorder recorder;
        SecurityGuardBrain guard = SpawnAlone(MoreEnemyKindsFixtures.RegisterSecurityGuard, out gm, out recorder);
        Player player = GameplayScene.Player(gm);

        Assert.True(EngineHost.RunUntil(() => guard.CurrentState is SecurityGuardRide, 3f));
        // The ride's attack object turns on while riding; only then is the player moved onto the
        // guard's lane at x 0.
        Assert.True(EngineHost.RunUntil(() => guard.RideState.attack.gameObject.activeSelf, 5f));
        player.transform.position = new Vector3(0f, guard.transform.position.y, 0f);
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 3f));
        // Running the player over counts as CHARGE_ATTACK, and the attack object turns off after
        // it lands.
        Assert.Equal(DamageType.CHARGE_ATTACK, recorder.PlayerHits[0]);
        Assert.False(guard.RideState.attack.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => guard.CurrentState is SecurityGuardStop, 10f));
        // During the stop the position must not change at all over half a second.
        Vector3 stopped = guard.transform.position;
        EngineHost.Run(0.5f);
        Assert.Equal(stopped, guard.transform.position);
        Assert.True(EngineHost.RunUntil(() => guard.CurrentState is SecurityGuardRide, 2f));

        // A hit while riding puts it in the damage state; 10 plus 20 is the total damage used to
        // kill it.
        EnemyFixtures.Hit(guard, 10f, DamageType.NORMAL);
        Assert.IsType<EnemyDamageState>(guard.CurrentState);
        EnemyFixtures.Hit(guard, 20f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(guard), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFootballerWarnsThenKicksABallThatBouncesAcrossTheFloorIntoThePlayer()
    {
        GamePlayManager gm;
        Recorder recorder;
        FootBallerBrain footballer = SpawnAlone(MoreEnemyKindsFixtures.RegisterFootballer, out gm, out recorder);
        Player player = GameplayScene.Player(gm);
        // The first ball in the pool, which the kick is expected to use.
        FootBallerBall ball = footballer.chargeAttack.ballPool.balls[0];

        // Up to 60 seconds is allowed before the first charge; earlier hits are cleared so only
        // the kick's hits count.
        Assert.True(EngineHost.RunUntil(() => footballer.CurrentState is EnemyChargingState, 60f));
        recorder.PlayerHits.Clear();
        // The charge warning's animator has its Start flag set as the charge begins.
        Assert.True(EnemyKindsFixtures.ChargeWarning(footballer).GetBool("Start"));
        Assert.True(EngineHost.RunUntil(() => footballer.CurrentState is FootBallerChargeAttack, 2f));
        Assert.True(EngineHost.RunUntil(() => ball.IsActive, 1f));
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 3f));
        Assert.Equal(DamageType.NORMAL, recorder.PlayerHits[0]);
        // The ball is deactivated once it has hit the player.
        Assert.False(ball.gameObject.activeSelf);

        EnemyFixtures.Hit(footballer, 40f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(footballer), 4f));
        Assert.Empty(EngineHost.Exceptions);
    }
}
