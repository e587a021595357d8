/*
 * Builds enemy prefabs for the swarm kinds that have their own states, and offers helpers that
 * shape a round around one spawned enemy. Every kind starts from Body. Its brain gets its life
 * value and a state object for each behaviour. Register then gives it the Blue Thug prefab's
 * special-behavior states and stores it under its resource path. The Blue Thug prefab must already
 * exist by then, as GameplayScene.Register creates it. The round helpers work on a loaded
 * GamePlayManager: SpawnFrom narrows spawn sides, FixDice seeds the engine's random numbers, and
 * ClearRound deactivates every active entity except one.
 */
using UnityEngine;
using UnityEngine.UI;

// Swarm enemy kinds with their own states, built from the game's classes as their prefabs at "Prefabs/Enemies/<name>"
// (register them after GameplayScene.Load, which registers its own thugs), for EnemyKindsTests.
public static class EnemyKindsFixtures
{
    // The Cosplay Creeper: walks at the player with a burning fuse; its "Dead" clip's attack frame is the blast.
    public static CreeperBrain RegisterCreeper()
    {
        GameObject go = Body("Cosplay Creeper");
        EngineHost.AddAnimationEvent(Rig(go), "Dead", 0.1f, "AnimationTrigger", AnimationEvents.ATTACK);
        // The fuse and its Fire child are built by UiChild, not EnemyFixtures.Child, so both carry
        // a RectTransform for the Image and the fire's position.
        GameObject fuseGo = UiChild(go, "Fuse");
        CreeperFuse fuse = fuseGo.AddComponent<CreeperFuse>();
        fuse.fuse = fuseGo.AddComponent<Image>();
        // The fill starts empty. The creeper test expects it to read exactly 1 once the explosion
        // state has begun.
        fuse.fuse.fillAmount = 0f;
        fuse.fireRectTransform = UiChild(fuseGo, "Fire").GetComponent<RectTransform>();
        // This is two seconds of burn. The creeper test allows 1.5 to 2 seconds between
        // FuseIsActive turning true and the explosion state.
        fuse.totalBurnTime = 2f;
        CreeperBrain creeper = go.AddComponent<CreeperBrain>();
        creeper.life = 10f;
        // The state walks at speed 2 until 1 unit away. The tests reach the fuse through this
        // state's field, as GoToExplodeState.fuse.
        creeper.GoToExplodeState = new CreeperGoToExplode { explodeDistance = 1f, speed = 2f, fuse = fuse };
        // The blast has radius 6 and 15 damage, owned by Enemy and typed EXPLOSION. The creeper
        // test lifts the player 5 units above the creeper, inside that radius, and expects exactly
        // one EXPLOSION hit.
        creeper.ExplosionState = new CreeperExplosion { _ownerId = CanDamageID.ID.Enemy, _damageType = DamageType.EXPLOSION, radius = 6f, _damageValue = 15f };
        creeper.IdleState = new CreeperIdle();
        creeper.fallState = new FallState();
        // Register returns the prefab itself, not a live enemy. Tests spawn copies of it through
        // the round's Spawner.
        return Register(creeper);
    }

    // The Poo Monster, carrying its two kids (inactive) that come out when it dies.
    public static PooMonsterBrain RegisterPooMonster()
    {
        GameObject go = Body("Poo Monster");
        PooMonsterBrain poo = go.AddComponent<PooMonsterBrain>();
        poo.life = 60f;
        // Both kids are built inactive under the monster and kept in its fields. The poo test
        // expects them active, unparented and in the swarm only after the monster's death event.
        poo.leftPooKid = Kid(go, "Left Kid");
        poo.rightPooKid = Kid(go, "Right Kid");
        poo.DeadState = new PooMonsterDeadState();
        poo.SwarmState = new MeleeSwarmState();
        poo.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        poo.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        // The block effect is the Animator on a Block child of the body.
        poo.BlockState = new EnemyBlockState { blockEffect = EnemyFixtures.Child(go, "Block", typeof(Animator)).GetComponent<Animator>() };
        poo.DamageState = new EnemyDamageState();
        poo.IdleState = new EnemyIdleState();
        poo.decision = new DecisionState();
        poo.fallState = new FallState();
        // The intro has offset 2 and speed 6. The poo test expects the intro to end with the
        // monster's x between 9 and 10.6.
        poo.introState = new PooMonsterIntro { offSet = 2f, speed = 6f };
        return Register(poo);
    }

    // The Sewer Mutant: after its charge warning its tentacle grabs the player; the slam clip's attack frame hurts him.
    public static SewerMutantBrain RegisterSewerMutant()
    {
        // Each charging kind calls AddChargeWarning before building its body. The tests then read
        // the warning's Animator through ChargeWarning.
        EnemyFixtures.AddChargeWarning();
        GameObject go = Body("Sewer Mutant");
        // The slam clip's event fires at 0.5, later in its clip than the creeper's 0.1 or a kid's
        // 0.2.
        EngineHost.AddAnimationEvent(Rig(go), "Tentacle Slam", 0.5f, "AnimationTrigger", AnimationEvents.ATTACK);
        SewerMutantBrain mutant = go.AddComponent<SewerMutantBrain>();
        mutant.life = 60f;
        mutant.ChargingState = new EnemyChargingState { chargingTime = 1f };
        // The grab deals 12 NORMAL damage. The mutant test expects this one grab to cost the
        // player exactly 12 life and to leave him about 9 units away horizontally.
        mutant.GrabState = new SewerMutantTentacleGrab { speed = 6f, damage = 12f, _ownerId = CanDamageID.ID.Enemy, _damageType = DamageType.NORMAL };
        mutant.SwarmState = new MeleeSwarmState();
        mutant.GoToRangeAttack = new EnemyGoToRangeAttackPosition();
        mutant.RangeAttackState = new SewerMutantRangeAttack { _ownerId = CanDamageID.ID.Enemy };
        mutant.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        mutant.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        mutant.DamageState = new EnemyDamageState();
        mutant.IdleState = new EnemyIdleState();
        mutant.DeadState = new EnemyDeadState();
        mutant.Decision = new DecisionState();
        mutant.fallState = new FallState();
        mutant.mutantEntry = new SewerMutantEntry { offSet = 3f };
        return Register(mutant);
    }

    // The Crazy Cat Lady: after her charge warning she sends her cat armies across the player's lane.
    public static CatLadyBrain RegisterCatLady()
    {
        EnemyFixtures.AddChargeWarning();
        GameObject go = Body("Crazy Cat Lady");
        GameObject armies = EnemyFixtures.Child(go, "Cat Armies");
        GameObject armyGo = EnemyFixtures.Child(armies, "Cat Army");
        // The army starts hidden until the charge state uses it.
        armyGo.SetActive(false);
        // A trigger collider reports overlaps without pushing bodies apart, so the army can pass
        // over the player and still register contact.
        armyGo.AddComponent<BoxCollider2D>().isTrigger = true;
        CatArmy army = armyGo.AddComponent<CatArmy>();
        army._ownerId = CanDamageID.ID.Enemy;
        army._damageType = DamageType.CAT;
        CatArmyManager manager = armies.AddComponent<CatArmyManager>();
        // The manager holds this one army, and the charge state drives it at catArmySpeed 20.
        manager.catarmies = new[] { army };
        CatLadyBrain lady = go.AddComponent<CatLadyBrain>();
        lady.life = 40f;
        lady.ChargingState = new EnemyChargingState { chargingTime = 1f };
        lady.ChargeState = new CatLadyChargeState { catArmySpeed = 20f, catArmyController = manager };
        lady.SwarmState = new MeleeSwarmState();
        lady.RangeAttackState = new EnemyRangeAttackState();
        lady.GoToRangeAttack = new EnemyGoToRangeAttackPosition();
        lady.DeadState = new EnemyDeadState();
        lady.IdleState = new EnemyIdleState();
        lady.DamageState = new EnemyDamageState();
        lady.fallState = new FallState();
        lady.decision = new DecisionState();
        lady.entryState = new JumpEntryState();
        return Register(lady);
    }

    // The Hobo Jouster: rides his cart across the screen, his lance (a trigger) hitting the player on his lane.
    public static HoboBrain RegisterHobo()
    {
        EnemyFixtures.AddChargeWarning();
        GameObject go = Body("Hobo Jouster");
        GameObject lance = EnemyFixtures.Child(go, "Lance");
        // Like the cat army, the lance starts inactive with a trigger collider. Its ChargeAttack
        // deals CHARGE_ATTACK, the type the hobo test waits for.
        lance.SetActive(false);
        lance.AddComponent<BoxCollider2D>().isTrigger = true;
        ChargeAttack charge = lance.AddComponent<ChargeAttack>();
        charge._ownerId = CanDamageID.ID.Enemy;
        charge._damageType = DamageType.CHARGE_ATTACK;
        HoboBrain hobo = go.AddComponent<HoboBrain>();
        hobo.life = 40f;
        hobo.ChargingState = new EnemyChargingState { chargingTime = 1f };
        // The ride has speed 20 and damage 10. It uses the lance's ChargeAttack and a non-null
        // AudioPrefab.
        hobo.HoboRideState = new HoboRideState { speed = 20f, damage = 10f, chargeAttack = charge, audioPrefab = new AudioPrefab() };
        hobo.SwarmState = new MeleeSwarmState();
        hobo.GoOutState = new GoOutOfTheScreen();
        hobo.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        hobo.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        hobo.DeadState = new EnemyDeadState();
        hobo.IdleState = new EnemyIdleState();
        hobo.DamageState = new EnemyDamageState();
        hobo.decision = new DecisionState();
        hobo.fallState = new FallState();
        hobo.intro = new JumpEntryState();
        return Register(hobo);
    }

    // The full-screen overlays the scene's camera holds (the cat overlay among them), for the `extras` of a scene.
    public static void BuildOverlays(GameObject extras)
    {
        // This runs as the scene's extras builder on the still-inactive Extras object, so every
        // child below exists before any of these components wake.
        GameObject go = EnemyFixtures.Child(extras, "Camera Overlays");
        GameObject cats = EnemyFixtures.Child(go, "Cat Overlay");
        // The cat overlay starts hidden. The cat lady test expects it shown after a CAT hit and
        // hidden again within 3.5 seconds of her death.
        cats.SetActive(false);
        CameraOverlayEffects overlays = go.AddComponent<CameraOverlayEffects>();
        overlays.damageOverlay = EnemyFixtures.Child(go, "Damage Overlay", typeof(Animator)).GetComponent<Animator>();
        overlays.beastHyperOverlay = EnemyFixtures.Child(go, "Beast Overlay", typeof(Animator)).GetComponent<Animator>();
        overlays.catOverlay = cats;
    }

    // Puts the round's own enemies away, so that only the spawned kinds meet the player.
    public static void ClearRound(GamePlayManager gm, EnemyBase keep)
    {
        // The loop works on an array copy of ActiveEntities, so it is not disturbed if
        // deactivating an entity changes the live collection.
        foreach (Entity other in gm.SwarmManager.ActiveEntities.ToArray())
        {
            // Only the kept enemy stays active, and every other entity in the swarm, player
            // included if listed, is deactivated.
            if (other != keep)
            {
                other.gameObject.SetActive(false);
            }
        }
    }

    // Enemies come in from this side only, as a level that disables its other spawn points.
    public static void SpawnFrom(GamePlayManager gm, SpawnSides side)
    {
        // The true argument includes inactive points, so a side switched off by an earlier call
        // can be switched back on. Every other side ends up inactive.
        foreach (SpawnPoint point in gm.CameraManager.SpawnPoints.GetComponentsInChildren<SpawnPoint>(true))
        {
            point.gameObject.SetActive(point.spawnSide == side);
        }
    }

    // The brains roll their choices from the engine's dice: a fixed seed plays the same fight on every run.
    public static void FixDice()
    {
        // This reseeds UnityEngine.Random. Only choices made after this call repeat from run to
        // run, which is why SpawnAlone calls it just before spawning.
        Random.InitState(13);
    }

    public static Animator ChargeWarning(EnemyBase enemy)
    {
        // Tests read this Animator's Start bool when a charge begins and its Break bool when a hit
        // interrupts one.
        return enemy.enemyUI.chargeWarning.GetComponent<Animator>();
    }

    static PooMonsterKidBrain Kid(GameObject parent, string name)
    {
        GameObject go = EnemyFixtures.Child(parent, name);
        // The kid is deactivated before its brain is added, so its Awake waits until the dead
        // monster brings it out.
        go.SetActive(false);
        go.tag = "Enemy";
        GameObject rig = EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        EngineHost.AddAnimationEvent(rig.GetComponent<Animator>(), "Attack", 0.2f, "AnimationTrigger", AnimationEvents.ATTACK);
        go.AddComponent<BoxCollider2D>();
        PooMonsterKidBrain kid = go.AddComponent<PooMonsterKidBrain>();
        kid.life = 10f;
        kid.DeadState = new PooMonsterDeadState();
        kid.SwarmState = new MeleeSwarmState();
        kid.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        kid.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        kid.DamageState = new EnemyDamageState();
        kid.IdleState = new EnemyIdleState();
        kid.decision = new DecisionState();
        // Kids do not go through Register, so they take the Blue Thug's special states here and
        // are not stored as resources of their own.
        kid.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
        return kid;
    }

    public static GameObject Body(string name)
    {
        GameObject go = EngineHost.CreatePrefab(name);
        go.tag = "Enemy";
        // AnimatorBase sits on the Rig beside the Animator, so animation events added to the Rig's
        // clips reach its AnimationTrigger.
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        EnemyFixtures.Child(go, "UI Point");
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    public static T Register<T>(T enemy) where T : EnemyBase
    {
        enemy.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
        // The resource key is built from the GameObject's name, so a Resources.Load for a kind
        // must use the same name that was passed to Body.
        EngineHost.RegisterResource("Prefabs/Enemies/" + enemy.gameObject.name, enemy);
        return enemy;
    }

    public static Animator Rig(GameObject go)
    {
        // Transform.Find with a plain name searches direct children only. Without a Rig child it
        // returns null, and GetComponent then throws a NullReferenceException.
        return go.transform.Find("Rig").GetComponent<Animator>();
    }

    static GameObject UiChild(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the child's local position, rotation and scale instead of preserving
        // its world placement.
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
