/*
 * Assembles the captain bosses and the Tower finale out of game components. BuildGamesConRound6,
 * BuildGamesConRound10 and BuildTowerRound10 each take a round's extras object and add its round
 * component. They then call the Football, Wizard, SailorMoon and TriangleHead builders, which
 * create children through EnemyFixtures.Child, attach a brain and fill its state objects with
 * fixed numbers. Spawned things come from EngineHost.CreatePrefab, and two of them borrow the Blue
 * Thug prefab's specialBehavior from Resources. EngineHost.AddAnimationEvent puts the events the
 * game code waits for on named clips, at fixed times in seconds; objects that show later in a
 * fight are built inactive.
 */
using System;
using UnityEngine;

// The Games Convention captains (Football, Wizard, Sailor Moon/Anime) and their rounds, built from the game's classes
// on top of GameplayScene and EnemyFixtures, for CaptainTests.
public static class CaptainFixtures
{
    // The state the finale parts' animators enter when they show.
    const string DefaultState = "Default";

    // GamesCon round 6: Captain Football rolls and bounces around the floor and sends footballers; GamesConRound6 runs the round.
    public static void BuildGamesConRound6(GameObject extras)
    {
        // In round 6 Captain Football sits directly under the extras and is not hidden, unlike
        // round 10, where he waits inactive.
        Football(extras);
        extras.AddComponent<GamesConRound6>();
    }

    // GamesCon round 10: the Wizard (under the round's extras) fights first; a transition animation brings Captain Football,
    // another brings Sailor Moon (both wait outside the extras until then); her defeat plays the ending scene.
    public static void BuildGamesConRound10(GameObject extras)
    {
        GamesConRound10 round = extras.AddComponent<GamesConRound10>();
        // The Wizard alone is built under the extras, so he is the captain present when round 10
        // begins.
        round.wizard = Wizard(extras);
        // Later Captains is made inactive before the two captains are built under it, so their
        // components are added inside an inactive hierarchy and do not wake while being set up.
        GameObject later = new GameObject("Later Captains");
        later.SetActive(false);
        round.football = Football(later);
        round.sailorMoon = SailorMoon(later);
        // Football's own active flag is cleared before he leaves the inactive parent; without it,
        // detaching on the next line would make him active at once. SailorMoon has already cleared
        // hers.
        round.football.gameObject.SetActive(false);
        // Both captains are moved to the scene root, outside the extras, leaving Later Captains an
        // empty, inactive object.
        round.football.transform.SetParent(null);
        round.sailorMoon.transform.SetParent(null);

        GameObject switchGo = EnemyFixtures.Child(extras, "Boss Switch", typeof(Animator));
        Animator animator = switchGo.GetComponent<Animator>();
        // Each of the two transition clips calls AnimationCompleted at its one-second mark.
        EngineHost.AddAnimationEvent(animator, "Wizard_to_Football", 1f, "AnimationCompleted");
        EngineHost.AddAnimationEvent(animator, "Football to Sailor Moon", 1f, "AnimationCompleted");
        round.changeBoss = switchGo.AddComponent<GamesConRound10BossSwitch>();
        round.changeBoss.animator = animator;
        // The switch moves its own transform, the object that carries the animator.
        round.changeBoss.transformToMove = switchGo.transform;

        GameObject endingGo = EnemyFixtures.Child(extras, "Ending");
        GamesConRound10Ending ending = endingGo.AddComponent<GamesConRound10Ending>();
        ending.sailorMoonEnding = EnemyFixtures.Child(endingGo, "Sailor Moon Ending");
        ending.obrotraEnding = EnemyFixtures.Child(endingGo, "OBROTRA Ending");
        // Both endings and the ending animation start hidden; the two targets lie four units apart
        // on y -2, Sailor Moon's at x 2 and OBROTRA's at x -2.
        ending.sailorMoonEnding.SetActive(false);
        ending.obrotraEnding.SetActive(false);
        ending.sailorMoonTargetPosition = EnemyFixtures.Child(endingGo, "Sailor Moon Target").transform;
        ending.sailorMoonTargetPosition.position = new Vector3(2f, -2f, 0f);
        ending.obrotraTargetPosition = EnemyFixtures.Child(endingGo, "OBROTRA Target").transform;
        ending.obrotraTargetPosition.position = new Vector3(-2f, -2f, 0f);
        ending.animator = EnemyFixtures.Child(endingGo, "Ending Animation", typeof(Animator)).GetComponent<Animator>();
        ending.animator.gameObject.SetActive(false);
        round.ending = ending;
    }

    // Sets fire (firenado) and sends creepers; a dropped comic book thrown at him puts his fire out and opens him to hits;
    // in phases 2 and 4 he freezes the camera and drops barrels, then stands vulnerable.
    public static CaptainWizard Wizard(GameObject parent)
    {
        GameObject go = EnemyFixtures.Child(parent, "Captain Wizard", typeof(BoxCollider2D));
        go.tag = "Boss";
        go.transform.position = new Vector3(8f, -1f, 0f);
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(WizardAnimator));
        Firenado firenado = EnemyFixtures.Child(go, "Firenado", typeof(PolygonCollider2D), typeof(Firenado)).GetComponent<Firenado>();
        // The firenado is owned by CanDamageID.ID.Boss, so its damage counts as the boss's.
        firenado._ownerId = CanDamageID.ID.Boss;
        CreeperSpawner spawner = EnemyFixtures.Child(go, "Creepers", typeof(CreeperSpawner)).GetComponent<CreeperSpawner>();
        // The spawner gets the creeper prefab built by Creeper, a fixed spawnRate of 0.5 and a
        // dropPercentage of 100; it also holds the comic book (set below).
        spawner.creeperPrefab = Creeper();
        spawner.spawnRate = 0.5f;
        spawner.dropPercentage = 100;
        GameObject comicGo = EnemyFixtures.Child(go, "Comic Book", typeof(BoxCollider2D));
        // The comic's collider is a trigger and the object starts inactive; its drop point is a
        // child of the wizard, so it moves with him.
        comicGo.GetComponent<BoxCollider2D>().isTrigger = true;
        EnemyFixtures.Child(comicGo, "Art", typeof(Animator));
        comicGo.SetActive(false);
        ComicBook comic = comicGo.AddComponent<ComicBook>();
        comic.dropPoint = EnemyFixtures.Child(go, "Drop Point").transform;
        spawner.comicBook = comic;

        GameObject barrelsGo = EnemyFixtures.Child(go, "Barrels");
        WizardBarrelManager barrels = barrelsGo.AddComponent<WizardBarrelManager>();
        barrels.barrelPrefab = EngineHost.CreatePrefab("Wizard Barrel", typeof(Animator), typeof(BoxCollider2D), typeof(WizardBarrel)).GetComponent<WizardBarrel>();
        barrels.points = new Transform[4];
        // The four barrel points lie 4 units apart on y -3, at x = -6 + 4i: -6, -2, 2 and 6.
        for (int i = 0; i < 4; i++)
        {
            barrels.points[i] = EnemyFixtures.Child(barrelsGo, "Point " + i).transform;
            barrels.points[i].position = new Vector3(-6f + 4f * i, -3f, 0f);
        }

        CaptainWizard wizard = go.AddComponent<CaptainWizard>();
        // The comic and the wizard refer to each other, so the comic gets its wizard only once the
        // brain component exists.
        comic.wizard = wizard;
        wizard.life = 100f;
        wizard.spawner = spawner;
        wizard.firenado = firenado;
        wizard.warning = EnemyFixtures.CountDown(go, "Countdown");
        wizard.initState = new WizardInitState();
        wizard.FireIdle = new WizardFireIdle();
        // The same CaptainCosplayDead type with speed 5 is the dead state of the wizard, Sailor
        // Moon and Captain Football alike.
        wizard.deadState = new CaptainCosplayDead { speed = 5f };
        wizard.turnFireOffState = new WizardTurnFireOff { idleTime = 2f };
        // The frost state goes into inverableState: it lasts one second and carries the barrel
        // manager, the blizzard particles and the camera freeze, whose child also holds
        // BlackfireStudio.Frost.
        wizard.inverableState = new WizardFrost
        {
            duration = 1f,
            barrelManager = barrels,
            blizzard = EnemyFixtures.Child(go, "Blizzard", typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            cameraFreeze = EnemyFixtures.Child(go, "Camera Freeze", typeof(BlackfireStudio.Frost), typeof(CameraFreeze)).GetComponent<CameraFreeze>()
        };
        wizard.vulnerableState = new Vunerable { duration = 2f };
        return wizard;
    }

    static CreeperBrain Creeper()
    {
        // The creeper is built with EngineHost.CreatePrefab, as the spawner's creeperPrefab,
        // rather than placed in the scene.
        GameObject go = EngineHost.CreatePrefab("Cosplay Creeper");
        go.tag = "Enemy";
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        EnemyFixtures.Child(go, "UI Point");
        go.AddComponent<BoxCollider2D>();
        CreeperBrain creeper = go.AddComponent<CreeperBrain>();
        creeper.life = 10f;
        creeper.IdleState = new CreeperIdle();
        GameObject fuseGo = EnemyFixtures.Child(go, "Fuse", typeof(UnityEngine.UI.Image));
        CreeperFuse fuse = fuseGo.AddComponent<CreeperFuse>();
        fuse.fuse = fuseGo.GetComponent<UnityEngine.UI.Image>();
        // The fire's RectTransform is created apart and parented with false, so its local layout
        // stays as created inside the fuse.
        fuse.fireRectTransform = new GameObject("Fire", typeof(RectTransform)).GetComponent<RectTransform>();
        fuse.fireRectTransform.SetParent(fuseGo.transform, false);
        // The go-to-explode state and the fuse component share the same fuse; the state moves at
        // speed 3 with an explodeDistance of 1.
        creeper.GoToExplodeState = new CreeperGoToExplode { explodeDistance = 1f, speed = 3f, fuse = fuse };
        creeper.ExplosionState = new CreeperExplosion { _ownerId = CanDamageID.ID.Enemy };
        creeper.fallState = new FallState();
        // If the Blue Thug path holds no ThugBrain, Resources.Load returns null and reading
        // specialBehavior throws.
        creeper.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
        return creeper;
    }

    // Walks up to attack, blows bubbles and dashes in phases 1 and 3, summons tentacles in 2 and 4.
    public static CaptainSailorMoon SailorMoon(GameObject parent)
    {
        GameObject go = EnemyFixtures.Child(parent, "Captain Sailor Moon", typeof(BoxCollider2D));
        go.tag = "Boss";
        // Her object is made inactive before any component is added, so her brain stays asleep
        // until the object is activated.
        go.SetActive(false);
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(CaptainAnimeAnimator));
        CaptainSailorMoon sailor = go.AddComponent<CaptainSailorMoon>();
        sailor.life = 100f;
        // She approaches at speed 3, with an attack distance of 2 and a minimum distance of 1.
        sailor.GoToAttackState = new CaptainAnimeGoToAttack { speed = 3f, attackDistance = 2f, minimumDistance = 1f };
        sailor.AttackState = new CaptainAnimeAttack();
        sailor.DecisionState = new CaptainAnimeDecisionState();
        // The tentacle and bubble managers are her children, so they move with her.
        sailor.SummonState = new CaptainAnimeSummonTentacle { tentacleManager = EnemyFixtures.Child(go, "Tentacles", typeof(TentacleManager)).GetComponent<TentacleManager>() };
        sailor.DashState = new CaptainAnimeDash { moveSpeed = 10f };
        sailor.deadState = new CaptainCosplayDead { speed = 5f };
        sailor.BlowBubbleState = new CaptainAnimeBlowBubble { bubbleManager = EnemyFixtures.Child(go, "Bubbles", typeof(CaptainAnimeBubbleManager)).GetComponent<CaptainAnimeBubbleManager>() };
        sailor.idleState = new CaptainAnimeIdle();
        return sailor;
    }

    // Tower round 10: the human boss steps out and lets his head go; Triangle Head drops in, moves with rockets and
    // tentacles, spits, takes hits, smashes in phases 2 and 4; his death ends in the finale animation (three parts).
    public static void BuildTowerRound10(GameObject extras)
    {
        TowerRound10 round = extras.AddComponent<TowerRound10>();
        GameObject human = EnemyFixtures.Child(extras, "Human Boss", typeof(Animator));
        EngineHost.AddAnimationEvent(human.GetComponent<Animator>(), "Step out", 1f, "StepOutCompleted");
        // The human boss fires StepOutCompleted one second into "Step out" and DeAttachCompleted
        // one second into "DeAttach".
        EngineHost.AddAnimationEvent(human.GetComponent<Animator>(), "DeAttach", 1f, "DeAttachCompleted");
        round.humanBoss = human.AddComponent<TowerRound10BossAppears>();
        round.humanBoss.headPosition = EnemyFixtures.Child(human, "Head Position").transform;
        // The head position is set at (0, 4, 0), two units above Triangle Head's start at (0, 2,
        // 0).
        round.humanBoss.headPosition.position = new Vector3(0f, 4f, 0f);
        round.finalBossBrain = TriangleHead(extras);
        // round.head and the dead state's attachedHead are the same "Head" object under Triangle
        // Head's rig.
        round.head = round.finalBossBrain.dead.attachedHead;

        GameObject finale = EnemyFixtures.Child(extras, "Finale");
        TowerRound10FinalAnimation animation = finale.AddComponent<TowerRound10FinalAnimation>();
        // All three parts are one-second FinalePart clips; part 2 also fires PitchBlack halfway,
        // at 0.5 seconds, before its AnimationCompleted at 1 second.
        animation.part1 = FinalePart(finale, "Part 1", 1f).AddComponent<TowerRound10FinalePart1>();
        GameObject black = FinalePart(finale, "Part 2", 1f);
        EngineHost.AddAnimationEvent(black.GetComponent<Animator>(), DefaultState, 0.5f, "PitchBlack");
        animation.part2 = black.AddComponent<BlackScreenAnimation>();
        animation.part3 = FinalePart(finale, "Part 3", 1f).AddComponent<TowerRound10FinalePart3>();
        // Part 3 holds an OBROTRA child transform and a one-second delay.
        animation.part3.obrotra = EnemyFixtures.Child(animation.part3.gameObject, "OBROTRA").transform;
        animation.part3.delay = 1f;
        round.finalAnimation = animation;
    }

    // Each part of the finale is an animation whose last frame calls AnimationCompleted; it plays when the part shows.
    static GameObject FinalePart(GameObject parent, string name, float length)
    {
        GameObject go = EnemyFixtures.Child(parent, name);
        go.SetActive(false);
        Animator animator = go.AddComponent<Animator>();
        // The entry state is DefaultState, so the clip that carries the AnimationCompleted event
        // is the one that plays; length sets that event's time.
        EngineHost.SetEntryState(animator, DefaultState);
        EngineHost.AddAnimationEvent(animator, DefaultState, length, "AnimationCompleted");
        return go;
    }

    static FinalBossBrain TriangleHead(GameObject parent)
    {
        GameObject go = EnemyFixtures.Child(parent, "Triangle Head", typeof(PolygonCollider2D));
        go.tag = "Boss";
        go.transform.position = new Vector3(0f, 2f, 0f);
        GameObject rig = EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(FinalBossAnimator));
        Animator animator = rig.GetComponent<Animator>();
        // Spit starts at 0.2 seconds and stops at 0.5, a 0.3-second window; Left_Smash starts at
        // 0.3 and Dead at 0.5, and no right-smash clip gets an event.
        EngineHost.AddAnimationEvent(animator, FinalBossAnimator.Spit, 0.2f, "AnimationTrigger", AnimationEvents.START);
        EngineHost.AddAnimationEvent(animator, FinalBossAnimator.Spit, 0.5f, "AnimationTrigger", AnimationEvents.STOP);
        EngineHost.AddAnimationEvent(animator, FinalBossAnimator.Left_Smash, 0.3f, "AnimationTrigger", AnimationEvents.START);
        EngineHost.AddAnimationEvent(animator, FinalBossAnimator.Dead, 0.5f, "AnimationTrigger", AnimationEvents.START);
        // The head sits under the rig, while the moveable head sits under the boss itself and
        // starts hidden; both go to the dead state.
        GameObject head = EnemyFixtures.Child(rig, "Head");
        GameObject moveableHead = EnemyFixtures.Child(go, "Moveable Head");
        moveableHead.SetActive(false);

        GameObject rockets = EnemyFixtures.Child(go, "Rockets");
        MasterRocketlauncher launcher = rockets.AddComponent<MasterRocketlauncher>();
        // Each launch sends two rockets with percentageToStuck at 100 and damageToBoss at 30.
        launcher.rocketsToSpawn = 2;
        launcher.percentageToStuck = 100f;
        launcher.damageToBoss = 30f;
        launcher.rocketPrefab = Rocket();
        GameObject tentacles = EnemyFixtures.Child(go, "Tentacles");
        MasterMovementTentacleManager movementTentacles = tentacles.AddComponent<MasterMovementTentacleManager>();
        movementTentacles.tentaclesToSpawn = 1;
        // One movement tentacle per spawn at a spawnRate of 1, each lasting two seconds.
        movementTentacles.spawnRate = 1f;
        GameObject tentacle = EngineHost.CreatePrefab("Movement Tentacle", typeof(Animator), typeof(BoxCollider2D));
        GameObject pivot = EnemyFixtures.Child(tentacle, "Pivot");
        movementTentacles.tentaclePrefab = tentacle.AddComponent<MasterMovementTentacle>();
        movementTentacles.tentaclePrefab.pivotPoint = pivot.transform;
        movementTentacles.tentaclePrefab.duration = 2f;
        // They come up at random spots; here they never reach OBROTRA (a grab would hold the fight).
        movementTentacles.tentaclePrefab.attackDistance = 0f;
        MasterSpitLauncher spit = EnemyFixtures.Child(go, "Spit", typeof(MasterSpitLauncher)).GetComponent<MasterSpitLauncher>();
        // The shoot point is a child of the rig, so spit leaves from wherever the rig's mouth is.
        spit.shootPoint = EnemyFixtures.Child(rig, "Mouth").transform;
        spit.spitBallPrefab = EngineHost.CreatePrefab("Spit Ball", typeof(Animator), typeof(CircleCollider2D), typeof(MasterSpitBall)).GetComponent<MasterSpitBall>();
        FinalBossTentacleManager special = EnemyFixtures.Child(go, "Tentacle Groups", typeof(FinalBossTentacleManager)).GetComponent<FinalBossTentacleManager>();
        // With groupsToSpawn at 0, the special attack's tentacle manager is given no groups to
        // spawn.
        special.groupsToSpawn = 0;

        FinalBossBrain boss = go.AddComponent<FinalBossBrain>();
        boss.life = 100f;
        boss.attackPivot = EnemyFixtures.Child(go, "Attack Pivot").transform;
        // The illumi head is a child of the boss and the head target a child of the rig;
        // initialYPoint 3 and dropSpeed 10 are fixed here.
        boss.initState = new FinalBossInit { illumiHead = EnemyFixtures.Child(go, "Illumi Head").transform, headTargetPosition = EnemyFixtures.Child(rig, "Head Target").transform, initialYPoint = 3f, dropSpeed = 10f };
        boss.idle = new FinalBossIdle();
        boss.movement = new FinalBossMovement { speed = 3f, spitRate = 1.5f, leftPosition = EnemyFixtures.Child(go, "Left").transform, rightPosition = EnemyFixtures.Child(go, "Right").transform, rocketLauncher = launcher, tentacleManager = movementTentacles };
        // Left and right are children of the boss, set 4 units either side in its local space, so
        // they move with it.
        boss.movement.leftPosition.localPosition = new Vector3(-4f, 0f, 0f);
        boss.movement.rightPosition.localPosition = new Vector3(4f, 0f, 0f);
        // A hit holds the damage state for 0.2 seconds.
        boss.damageState = new FinalBossDamage { duration = 0.2f };
        boss.spit = new FinalBossSpit { spitLauncher = spit };
        boss.goToCenter = new FinalBossGoToCenter();
        boss.goUp = new FinalBossGoUp();
        // Phases 2 and 4 always smash left here (the chances are the scene's).
        boss.attackDecision = new FinalBossAttackDecision { duration = 0.5f, attack1Percentage = 100, attack2Percentage = 100, attack3Percentage = 100, specialAttackPercentage = 100 };
        // Each smash gets its own damage point from BossPoint and lasts two seconds.
        boss.leftSmash = new FinalBossLeftSmash { damagePoint = BossPoint(go, "Left Hand"), duration = 2f };
        boss.rightSmash = new FinalBossRightSmash { damagePoint = BossPoint(go, "Right Hand"), duration = 2f };
        boss.doubleSmash = new FinalBossDoubleSmash();
        boss.specialAttack = new FinalBossSpecialAttack { tentacleManager = special };
        // The dead state moves at speed 30 and holds both head objects built above.
        boss.dead = new FinalBossDead { speed = 30f, attachedHead = head, moveableHead = moveableHead.transform };
        return boss;
    }

    static FinalBossDamagePoint BossPoint(GameObject parent, string name)
    {
        FinalBossDamagePoint point = EnemyFixtures.Child(parent, name, typeof(BoxCollider2D), typeof(FinalBossDamagePoint)).GetComponent<FinalBossDamagePoint>();
        // Setting tag through the component sets the tag of its GameObject.
        point.tag = "Boss";
        return point;
    }

    // Falls from the sky and explodes, or sticks in the floor (one at a time, always here): OBROTRA can throw that one back.
    static MasterRocket Rocket()
    {
        GameObject go = EngineHost.CreatePrefab("Master Rocket", typeof(Animator), typeof(BoxCollider2D), typeof(MasterRocketThrow));
        // The rocket's collider is a trigger.
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        // "Drop To Stuck" fires RocketFall at 0.5 seconds and "Explode" fires AfterExplosion at
        // 0.3 seconds.
        EngineHost.AddAnimationEvent(go.GetComponent<Animator>(), "Drop To Stuck", 0.5f, "RocketFall");
        EngineHost.AddAnimationEvent(go.GetComponent<Animator>(), "Explode", 0.3f, "AfterExplosion");
        GameObject normal = EnemyFixtures.Child(go, "Normal", typeof(SortingLayerUpdater));
        GameObject thrown = EnemyFixtures.Child(go, "Thrown", typeof(SortingLayerUpdater));
        MasterRocket rocket = go.AddComponent<MasterRocket>();
        rocket._ownerId = CanDamageID.ID.Boss;
        // The "Press B" child is the rocket's interactable animation; the Normal and Thrown
        // updaters are passed in separately.
        rocket.interactableAnimation = EnemyFixtures.Child(go, "Press B");
        rocket.normalUpdater = normal.GetComponent<SortingLayerUpdater>();
        rocket.throwToBossUpdater = thrown.GetComponent<SortingLayerUpdater>();
        return rocket;
    }

    // Rolls about, then rests with his two damage points open; his spawner sends footballers (Blue Thug-like).
    public static CaptainFootball Football(GameObject parent)
    {
        // AddChargeWarning runs on every Football build, including the one inside round 10.
        EnemyFixtures.AddChargeWarning();
        GameObject go = EnemyFixtures.Child(parent, "Captain Football", typeof(PolygonCollider2D));
        go.tag = "Boss";
        go.transform.position = new Vector3(6f, -2f, 0f);
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(CaptainFootballAnimator));
        GameObject attack = EnemyFixtures.Child(go, "Attack", typeof(BoxCollider2D));
        attack.GetComponent<BoxCollider2D>().isTrigger = true;
        CaptainFootBallDamageCollider damage = attack.AddComponent<CaptainFootBallDamageCollider>();
        damage._ownerId = CanDamageID.ID.Boss;
        // The attack collider is a trigger owned by the boss and starts inactive.
        attack.SetActive(false);
        CaptainFootball football = go.AddComponent<CaptainFootball>();
        football.life = 100f;
        football.attack = damage;
        football.warningCountDown = EnemyFixtures.CountDown(go, "Countdown");
        football.footBallerSpawner = EnemyFixtures.Child(go, "Footballers", typeof(FootBallerSpawner)).GetComponent<FootBallerSpawner>();
        football.footBallerSpawner.footBallerPrefab = Footballer();
        // Both damage points keep a reference back to this captain.
        football.leftDamagePoint = DamagePoint(go, "Left Point", football);
        football.rightDamagePoint = DamagePoint(go, "Right Point", football);
        football.idleState = new CaptainFootBallIdle { waitTime = 2f };
        football.bounceState = new CaptainFootBallBounce();
        // He idles for two seconds and rolls at speed 5 for between 1 and 1.5 seconds.
        football.rollState = new CaptainFootBallRoll { rollSpeed = 5f, rollDurationMin = 1f, rollDurationMax = 1.5f };
        football.deadState = new CaptainCosplayDead { speed = 5f };
        return football;
    }

    static CaptainFootballDamagePoint DamagePoint(GameObject parent, string name, CaptainFootball football)
    {
        CaptainFootballDamagePoint point = EnemyFixtures.Child(parent, name, typeof(BoxCollider2D), typeof(CaptainFootballDamagePoint)).GetComponent<CaptainFootballDamagePoint>();
        point.tag = "Boss";
        point.captainFootball = football;
        return point;
    }

    static FootBallerBrain Footballer()
    {
        // The footballer borrows specialBehavior from this Blue Thug prefab, as Creeper does.
        ThugBrain thug = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug");
        GameObject go = EngineHost.CreatePrefab("Footballer");
        go.tag = "Enemy";
        EnemyFixtures.Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        EnemyFixtures.Child(go, "UI Point");
        go.AddComponent<BoxCollider2D>();
        FootBallerBrain footballer = go.AddComponent<FootBallerBrain>();
        // Footballers start with 30 life.
        footballer.life = 30f;
        footballer.SwarmState = new MeleeSwarmState();
        footballer.ChargingState = new EnemyChargingState();
        footballer.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        footballer.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        footballer.IdleState = new EnemyIdleState();
        footballer.DeadState = new EnemyDeadState();
        footballer.DamageState = new EnemyDamageState();
        footballer.decision = new DecisionState();
        FootBallerBallPool balls = EnemyFixtures.Child(go, "Balls", typeof(FootBallerBallPool)).GetComponent<FootBallerBallPool>();
        // The ball pool gets an empty array, so the charge attack's pool holds no balls.
        balls.balls = new FootBallerBall[0];
        footballer.chargeAttack = new FootBallerChargeAttack { ballPool = balls };
        footballer.fallState = new FallState();
        footballer.specialBehavior = thug.specialBehavior;
        return footballer;
    }
}
