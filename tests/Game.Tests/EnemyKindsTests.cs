/*
 * Plays each extra enemy kind end to end in a fresh Lab_Round_2 that has camera overlays. Each
 * test registers one kind, spawns a single copy from the right side with seeded dice, and
 * deactivates the round's other enemies. It then steps the engine until the state changes or
 * events it expects, with time limits. A Recorder gathers enemy deaths and player hit types as
 * they happen. Every test ends by requiring that the engine logged no exceptions.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyKindsTests
{
    /// <summary>
    /// The Recorder collects enemy deaths from the Eve event bus and the player's hit types from
    /// the static Player event. Both lists keep arrival order, so tests can compare exact
    /// sequences.
    /// </summary>
    class Recorder : EventListener
    {
        public List<EnemyBase> Died = new List<EnemyBase>();
        public List<DamageType> PlayerHits = new List<DamageType>();

        public Recorder()
        {
            Eve.Listen<E_EnemyDied>(e => Died.Add((e as E_EnemyDied).enemy), this);
            Player.Event_PlayerGot_Hit_By_Damage_Type += t => PlayerHits.Add(t);
        }
    }

    static GamePlayManager Round(out Recorder recorder)
    {
        BootTests.BootFresh();
        GamePlayManager gm = GameplayScene.Load("Lab_Round_2", EnemyKindsFixtures.BuildOverlays);
        // The Recorder is created after the scene has loaded, so events raised while the round
        // starts up are not recorded.
        recorder = new Recorder();
        return gm;
    }

    /// <summary>
    /// The order matters. Spawn sides are narrowed and the dice seeded before the spawn. ClearRound
    /// runs after it, so the new enemy is the one kept while the wave's own enemies are
    /// deactivated.
    /// </summary>
    static T SpawnAlone<T>(GamePlayManager gm, EnemyBase prefab) where T : EnemyBase
    {
        EnemyKindsFixtures.SpawnFrom(gm, SpawnSides.RIGHT);
        EnemyKindsFixtures.FixDice();
        // The cast throws if the prefab spawns a brain of another type.
        T enemy = (T)gm.Spawner.SpawnEnemies(prefab, 1)[0];
        EnemyKindsFixtures.ClearRound(gm, enemy);
        return enemy;
    }

    [Fact]
    public void ACosplayCreeperWalksUpUntilItsFuseBurnsOutOrItIsHitAndBlowsUpOnThePlayer()
    {
        Recorder recorder;
        GamePlayManager gm = Round(out recorder);
        CreeperBrain prefab = EnemyKindsFixtures.RegisterCreeper();
        CreeperBrain creeper = SpawnAlone<CreeperBrain>(gm, prefab);
        Player player = GameplayScene.Player(gm);

        Assert.IsType<CreeperGoToExplode>(creeper.CurrentState);
        Assert.True(EngineHost.RunUntil(() => creeper.GoToExplodeState.fuse.FuseIsActive, 10f));
        // The distance is taken when the fuse lights. The smaller distance checked later shows the
        // creeper walked in while the fuse burned.
        float start = Mathf.Abs(creeper.transform.position.x - player.transform.position.x);
        float lit = Time.time;
        Assert.True(EngineHost.RunUntil(() => creeper.CurrentState is CreeperExplosion, 10f));
        // Its 2 seconds of fuse burn a little faster with OBROTRA near, not in a few frames
        Assert.InRange(Time.time - lit, 1.5f, 2f);
        Assert.True(Mathf.Abs(creeper.transform.position.x - player.transform.position.x) < start);
        Assert.Equal(1f, creeper.GoToExplodeState.fuse.fuse.fillAmount);
        // Five units straight above the creeper puts the player inside the blast radius of 6.
        player.transform.position = creeper.transform.position + new Vector3(0f, 5f, 0f);
        Assert.DoesNotContain(creeper, gm.SwarmManager.ActiveEntities);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(creeper), 2f));
        Assert.Equal(new[] { DamageType.EXPLOSION }, recorder.PlayerHits.ToArray());
        // The dead creeper leaves at least one Illumi pickup in the scene.
        Assert.NotEmpty(Object.FindObjectsOfType<IllumiPickUp>());

        // This creeper is spawned without SpawnAlone, so spawn sides and dice stay as they were.
        // One frame lets it start, and a 1-damage hit then sends it straight to exploding rather
        // than to a damage state.
        CreeperBrain hit = (CreeperBrain)gm.Spawner.SpawnEnemies(prefab, 1)[0];
        EngineHost.Step(1f / 30f);
        EnemyFixtures.Hit(hit, 1f, DamageType.NORMAL);
        Assert.IsType<CreeperExplosion>(hit.CurrentState);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(hit), 2f));
        Assert.Empty(EngineHost.Exceptions);
    }
    [Fact]
    public void APooMonsterWalksInAndWhenItDiesItsTwoKidsComeOutToFight()
    {
        Recorder recorder;
        GamePlayManager gm = Round(out recorder);
        PooMonsterBrain poo = SpawnAlone<PooMonsterBrain>(gm, EnemyKindsFixtures.RegisterPooMonster());

        Assert.IsType<PooMonsterIntro>(poo.CurrentState);
        Assert.True(EngineHost.RunUntil(() => !(poo.CurrentState is PooMonsterIntro), 5f));
        // The monster ends its intro with x between 9 and 10.6, short of the right spawn point.
        Assert.InRange(poo.transform.position.x, 9f, 10.6f);

        // 100 damage against 60 life kills it in one hit.
        EnemyFixtures.Hit(poo, 100f, DamageType.NORMAL);
        Assert.IsType<PooMonsterDeadState>(poo.CurrentState);
        // Right after the killing hit the kids are still hidden. They appear only once the death
        // event has come.
        Assert.False(poo.leftPooKid.gameObject.activeSelf);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(poo), 3f));
        PooMonsterKidBrain[] kids = { poo.leftPooKid, poo.rightPooKid };
        foreach (PooMonsterKidBrain kid in kids)
        {
            Assert.True(kid.gameObject.activeInHierarchy);
            // Each kid is detached to the scene root and joins the swarm in its own right.
            Assert.Null(kid.transform.parent);
            Assert.Contains(kid, gm.SwarmManager.ActiveEntities);
        }
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Count > 0, 15f));

        // 20 damage against a kid's 10 life kills it.
        EnemyFixtures.Hit(kids[0], 20f, DamageType.NORMAL);
        Assert.IsType<PooMonsterDeadState>(kids[0].CurrentState);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(kids[0]), 3f));
        Assert.False(kids[0].gameObject.activeSelf);
        Assert.DoesNotContain(kids[0], gm.SwarmManager.ActiveEntities);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ASewerMutantWarnsThenGrabsThePlayerWithItsTentacleSlamsHimAndDropsHimAside()
    {
        Recorder recorder;
        GamePlayManager gm = Round(out recorder);
        SewerMutantBrain mutant = SpawnAlone<SewerMutantBrain>(gm, EnemyKindsFixtures.RegisterSewerMutant());
        Player player = GameplayScene.Player(gm);

        // One frame lets the entry state begin.
        EngineHost.Step(1f / 30f);
        Assert.IsType<SewerMutantEntry>(mutant.CurrentState);
        // The body collider is off while the mutant enters and back on afterwards.
        Assert.False(mutant.Colliders[0].enabled);
        Assert.True(EngineHost.RunUntil(() => !(mutant.CurrentState is SewerMutantEntry), 5f));
        Assert.True(mutant.Colliders[0].enabled);

        Assert.True(EngineHost.RunUntil(() => mutant.CurrentState is EnemyChargingState, 60f));
        // Life and recorded hits are reset as the charge starts, so only the grab that follows is
        // measured.
        float life = player.LifeValue;
        recorder.PlayerHits.Clear();
        Assert.True(EnemyKindsFixtures.ChargeWarning(mutant).GetBool("Start"));
        Assert.True(EngineHost.RunUntil(() => mutant.CurrentState is SewerMutantTentacleGrab, 2f));
        Assert.True(EngineHost.RunUntil(() => !(mutant.CurrentState is SewerMutantTentacleGrab), 3f));

        Assert.Equal(new[] { DamageType.NORMAL }, recorder.PlayerHits.ToArray());
        Assert.Equal(life - 12f, player.LifeValue);
        // Precision 2 compares the horizontal distance rounded to two decimal places.
        Assert.Equal(9f, Mathf.Abs(player.transform.position.x - mutant.transform.position.x), 2);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACatLadysCatArmyRunsOverThePlayerAndCoversTheScreenWithCatsForAWhile()
    {
        Recorder recorder;
        GamePlayManager gm = Round(out recorder);
        CatLadyBrain lady = SpawnAlone<CatLadyBrain>(gm, EnemyKindsFixtures.RegisterCatLady());
        // The overlays come from BuildOverlays, which Round passes as the scene's extras.
        CameraOverlayEffects overlays = Object.FindObjectOfType<CameraOverlayEffects>();

        Assert.True(EngineHost.RunUntil(() => lady.CurrentState is EnemyChargingState, 60f));
        recorder.PlayerHits.Clear();
        Assert.True(EnemyKindsFixtures.ChargeWarning(lady).GetBool("Start"));
        Assert.True(EngineHost.RunUntil(() => lady.CurrentState is CatLadyChargeState, 2f));
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Contains(DamageType.CAT), 3f));
        Assert.True(overlays.catOverlay.activeSelf);
        // The cat flag is read on the class itself, not on the overlay object.
        Assert.True(CameraOverlayEffects.CatIsOnCamera);

        EnemyFixtures.Hit(lady, 100f, DamageType.NORMAL);
        Assert.True(EngineHost.RunUntil(() => recorder.Died.Contains(lady), 5f));
        Assert.True(EngineHost.RunUntil(() => !overlays.catOverlay.activeSelf, 3.5f));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AHoboJousterRidesAcrossThePlayersLaneUnlessHisChargeIsBrokenAndCanBeKnockedOff()
    {
        Recorder recorder;
        GamePlayManager gm = Round(out recorder);
        HoboBrain hobo = SpawnAlone<HoboBrain>(gm, EnemyKindsFixtures.RegisterHobo());
        Animator warning = EnemyKindsFixtures.ChargeWarning(hobo);
        int knockedOff = 0;
        // The jouster event is static, so the handler is removed before the counts are checked.
        HoboBrain.JousterDelegate knocked = () => knockedOff++;
        HoboBrain.Event_JousterKnockedOff += knocked;

        Assert.True(EngineHost.RunUntil(() => hobo.CurrentState is EnemyChargingState, 60f));
        // A 1-damage hit during the charge breaks it. The hobo goes to its damage state and the
        // warning's Break bool is set.
        EnemyFixtures.Hit(hobo, 1f, DamageType.NORMAL);
        Assert.IsType<EnemyDamageState>(hobo.CurrentState);
        Assert.True(warning.GetBool("Break"));

        // After the broken charge, the test waits for a fresh one and lets it play out.
        Assert.True(EngineHost.RunUntil(() => hobo.CurrentState is EnemyChargingState, 60f));
        recorder.PlayerHits.Clear();
        Assert.True(EngineHost.RunUntil(() => hobo.CurrentState is GoOutOfTheScreen, 2f));
        Assert.True(EngineHost.RunUntil(() => hobo.CurrentState is HoboRideState, 4f));
        // While he rides, the body collider is off, so only the lance can touch the player.
        Assert.False(hobo.Colliders[0].enabled);
        Assert.True(EngineHost.RunUntil(() => recorder.PlayerHits.Contains(DamageType.CHARGE_ATTACK), 4f));
        // A hit during the ride knocks him off. The event fires exactly once, he enters the damage
        // state and his collider comes back on.
        EnemyFixtures.Hit(hobo, 1f, DamageType.NORMAL);
        HoboBrain.Event_JousterKnockedOff -= knocked;

        Assert.Equal(1, knockedOff);
        Assert.IsType<EnemyDamageState>(hobo.CurrentState);
        Assert.True(hobo.Colliders[0].enabled);
        Assert.Empty(EngineHost.Exceptions);
    }
}
