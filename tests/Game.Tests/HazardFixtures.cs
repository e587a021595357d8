using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The kinds of damage OBROTRA takes while it is in use.
public class HitRecorder : System.IDisposable
{
    /// <summary>
    /// Hits in the order they arrive, repeats kept.
    /// </summary>
    public List<DamageType> Hits = new List<DamageType>();

    public HitRecorder()
    {
        // A static event: until Dispose runs, this recorder keeps collecting hits from every later
        // scene, so use it in a using block.
        Player.Event_PlayerGot_Hit_By_Damage_Type += Hit;
    }

    void Hit(DamageType type)
    {
        Hits.Add(type);
    }

    public void Dispose()
    {
        Player.Event_PlayerGot_Hit_By_Damage_Type -= Hit;
    }
}

// Tower round props, arena hazards, the Lab tutorials and the slaughterhouse, built from the game's classes for
// HazardTests, on top of GameplayScene and EnemyFixtures.
public static class HazardFixtures
{
    // The prefab's feet (a circle on the tagged root, which the floor traps look for).
    public static Player Feet(GamePlayManager gm)
    {
        Player player = GameplayScene.Player(gm);
        // Adds another circle on each call, so call it once per player.
        player.gameObject.AddComponent<CircleCollider2D>().radius = 0.3f;
        return player;
    }

    // Level swarms held back, so that only the hazard plays.
    public static void HoldBackSwarm(GamePlayManager gm)
    {
        // Only enemies already in the waves when this runs are held back; a wave with no enemies
        // adds nothing.
        foreach (EnemyBase enemy in gm.SwarmManager.Waves.SelectMany(w => w.Enemies))
        {
            enemy.gameObject.SetActive(false);
        }
    }

    // Tower round 1: OBROTRA flies up the building, a dialog, a blackout, then part 2 of the intro puts him on screen.
    public static void BuildTowerIntro(GameObject extras)
    {
        GameObject roundGo = EnemyFixtures.Child(extras, "Round Intro");
        GameObject buildingGo = EnemyFixtures.Child(roundGo, "Building Intro");
        BuildingMovement tower = EnemyFixtures.Child(buildingGo, "Tower", typeof(BuildingMovement)).GetComponent<BuildingMovement>();
        tower.yPosition = 2f;
        TowerBuildingIntro building = buildingGo.AddComponent<TowerBuildingIntro>();
        building.obrotraFlying = EnemyFixtures.Child(buildingGo, "Flying OBROTRA", typeof(Animator)).GetComponent<Animator>();
        building.tower = tower;

        // Black screen on clip "Black": PitchBlack at 0.5, then AnimationCompleted at 1.
        GameObject black = Clip(roundGo, "Pitch Black", "Black", 0.5f, "PitchBlack", 1f, "AnimationCompleted");
        GameObject part2 = EnemyFixtures.Child(roundGo, "Part 2", typeof(Animator));
        // Part 2 reports completion at time 1 of its "Play" clip.
        EngineHost.AddAnimationEvent(part2.GetComponent<Animator>(), "Play", 1f, "AnimationCompleted");
        // Stays inactive after the extras wake, so TowerRound1Part2 does not wake until this
        // object is turned on.
        part2.SetActive(false);

        // Added after all its parts exist and are assigned.
        TowerRound1 round = roundGo.AddComponent<TowerRound1>();
        round.buildingIntro = building;
        round.pitchBlack = black.AddComponent<BlackScreenAnimation>();
        round.part2Intro = part2.AddComponent<TowerRound1Part2>();
    }

    // An inactive object whose entry clip calls `first` and then `second`.
    static GameObject Clip(GameObject parent, string name, string state, float firstTime, string first, float secondTime, string second)
    {
        GameObject go = EnemyFixtures.Child(parent, name, typeof(Animator));
        // `first` runs before `second` only while firstTime is less than secondTime.
        go.SetActive(false);
        Animator animator = go.GetComponent<Animator>();
        EngineHost.AddAnimationEvent(animator, state, firstTime, first);
        EngineHost.AddAnimationEvent(animator, state, secondTime, second);
        // Set as the entry state, so the clip plays from its start once the object is turned on.
        EngineHost.SetEntryState(animator, state);
        return go;
    }

    // The instructor arena's two train lanes (top at y 1.5, bottom at y -4) with the four warning signs.
    public static void BuildTrains(GameObject extras)
    {
        GameObject go = EnemyFixtures.Child(extras, "Trains");
        GameObject signs = EnemyFixtures.Child(go, "Warning");
        TrainWarning warning = signs.AddComponent<TrainWarning>();
        warning.offset = 1f;
        warning.topLeftWarning = EnemyFixtures.CountDown(signs, "Top Left");
        warning.topRightWarning = EnemyFixtures.CountDown(signs, "Top Right");
        warning.bottomLeftWarning = EnemyFixtures.CountDown(signs, "Bottom Left");
        warning.bottomRightWarning = EnemyFixtures.CountDown(signs, "Bottom Right");
        TrainController trains = go.AddComponent<TrainController>();
        // Equal bounds make the time between trains always 5.
        trains.timeRange = new Vector2(5f, 5f);
        trains.trainSound = new AudioPrefab();
        trains.trainWarningSign = warning;
        trains.upperTrain = Train(go, "Upper Train", 1.5f);
        trains.lowerTrain = Train(go, "Lower Train", -4f);
    }

    static Train Train(GameObject parent, string name, float y)
    {
        GameObject go = EnemyFixtures.Child(parent, name, typeof(Animator));
        // x 60 starts each train far outside the floor's x -12..12.
        go.transform.position = new Vector3(60f, y, 0f);
        Train train = go.AddComponent<Train>();
        train.leftSide = TrainSide(go, "Front Left");
        train.rightSide = TrainSide(go, "Front Right");
        return train;
    }

    static TrainCollision TrainSide(GameObject train, string name)
    {
        GameObject go = EnemyFixtures.Child(train, name, typeof(BoxCollider2D));
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        box.isTrigger = true;
        // Each side is a 6 by 1 trigger.
        box.size = new Vector2(6f, 1f);
        TrainCollision side = go.AddComponent<TrainCollision>();
        side._ownerId = CanDamageID.ID.Trap;
        return side;
    }

    // An electric puddle over the whole floor, off until the switch at (-4, 0) is used; it stays on for 2 s.
    public static void BuildElectricPuddle(GameObject extras)
    {
        GameObject go = EnemyFixtures.Child(extras, "Electric Puddle", typeof(BoxCollider2D));
        BoxCollider2D box = go.GetComponent<BoxCollider2D>();
        box.isTrigger = true;
        // 30 by 10 with offset (0, -2) covers x -15..15 and y -7..3 around its parent, wider than
        // the floor on every side.
        box.size = new Vector2(30f, 10f);
        box.offset = new Vector2(0f, -2f);
        // Off at the start; the puddle only hurts once the switch has turned it on.
        box.enabled = false;
        ElectricPuddle puddle = go.AddComponent<ElectricPuddle>();
        puddle._ownerId = CanDamageID.ID.Trap;
        puddle.effect = EnemyFixtures.Child(go, "Sparks");
        puddle.effect.SetActive(false);

        GameObject switchGo = EnemyFixtures.Child(extras, "Switch", typeof(BoxCollider2D), typeof(SpriteRenderer));
        switchGo.transform.position = new Vector3(-4f, 0f, 0f);
        switchGo.GetComponent<BoxCollider2D>().isTrigger = true;
        SpriteRenderer sprite = switchGo.GetComponent<SpriteRenderer>();
        // Starts showing "Switch On"; switchOff is the sprite swapped in once used.
        sprite.sprite = Sprite("Switch On");
        ElectricPoolSwitch electricSwitch = switchGo.AddComponent<ElectricPoolSwitch>();
        electricSwitch.puddle = puddle;
        electricSwitch.spriteRenderer = sprite;
        electricSwitch.switchOff = Sprite("Switch Off");
        electricSwitch.cooldown = 2f;
    }

    static Sprite Sprite(string name)
    {
        // A 1 by 1 texture with its pivot at the bottom-left corner; only the name tells these
        // sprites apart.
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    // The cloner at (4, 0) with its switch at (-4, 0): a boss touching the switch arms it, and after 2 s the cloner
    // lets a Blue Thug out unless the player has shut the switch off.
    public static void BuildCloner(GameObject extras)
    {
        GameObject clonerGo = EnemyFixtures.Child(extras, "Cloner", typeof(Animator));
        clonerGo.transform.position = new Vector3(4f, 0f, 0f);
        // The spawn call comes at time 0.5 of the "Open" clip.
        EngineHost.AddAnimationEvent(clonerGo.GetComponent<Animator>(), "Open", 0.5f, "AnimationEventSpawnEnemy");
        Cloner cloner = clonerGo.AddComponent<Cloner>();
        // Found because Register has already run RegisterPrefabs before the scene is built; the
        // same holds for the cycle spawner and the arena list.
        cloner.enemy = Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug");
        cloner.spawnPosition = EnemyFixtures.Child(clonerGo, "Door").transform;

        GameObject switchGo = EnemyFixtures.Child(extras, "Cloner Switch", typeof(BoxCollider2D), typeof(SpriteRenderer));
        switchGo.transform.position = new Vector3(-4f, 0f, 0f);
        switchGo.GetComponent<BoxCollider2D>().isTrigger = true;
        SpriteRenderer sprite = switchGo.GetComponent<SpriteRenderer>();
        sprite.sprite = Sprite("Switch On");
        ClonerSwitch clonerSwitch = switchGo.AddComponent<ClonerSwitch>();
        clonerSwitch.spriteRenderer = sprite;
        clonerSwitch.switchOff = Sprite("Switch Off");
        clonerSwitch.cloner = cloner;
        clonerSwitch.uiSwitch = EnemyFixtures.CountDown(switchGo, "Countdown");
        clonerSwitch.WaitDelay = 2f;
        cloner.clonerSwitch = clonerSwitch;
    }

    // A boss's body that walks onto things: a tagged collider.
    public static GameObject Boss(Vector3 position)
    {
        // Not made through Child, so it sits at the scene root with no parent.
        GameObject go = new GameObject("Boss", typeof(BoxCollider2D));
        go.tag = "Boss";
        go.transform.position = position;
        return go;
    }

    // Lab round 1: OBROTRA breaks out of the tank (the tank's clip) and walks to (2, -2); TutorialRound1 waits for the popup.
    public static void BuildEscapeTank(GameObject extras)
    {
        GameObject tankGo = EnemyFixtures.Child(extras, "Escape Tank", typeof(Animator));
        // The escape event fires at time 1 of "Break Out", which is the entry state, so it plays
        // as soon as the tank is active.
        EngineHost.AddAnimationEvent(tankGo.GetComponent<Animator>(), "Break Out", 1f, "Animation_Event_OBROTRA_Escaped");
        EngineHost.SetEntryState(tankGo.GetComponent<Animator>(), "Break Out");
        tankGo.AddComponent<OBROTRAEscapeTank>().targetPosition = new Vector2(2f, -2f);
        EnemyFixtures.Child(extras, "Tutorial", typeof(TutorialRound1));
        // The popup is registered by name beside the tutorial.
        MenuFixtures.RegisterPopup("Tutorial Defeat enemies Popup", typeof(PopUp));
    }

    public static void BuildTutorialRound2(GameObject extras)
    {
        EnemyFixtures.Child(extras, "Tutorial", typeof(TutorialRound2));
        MenuFixtures.RegisterPopup("Tutorial Weapon swap Popup", typeof(PopUp));
        MenuFixtures.RegisterPopup("Tutorial Weapon durability Popup", typeof(PopUp));
        MenuFixtures.RegisterPopup("Tutorial Legendary activation", typeof(PopUp));
    }

    // Tower rounds 4 and 9 run one trap through the Tower round 3 set-up (punch the button, then the traps run).
    public static System.Action<GameObject> Gauntlet(System.Func<GameObject, BaseTrapClass> trap)
    {
        return extras =>
        {
            EnemyFixtures.BuildTrapGauntlet(extras);
            // true is needed: the extras root is still inactive while this builder runs, and
            // inactive children are skipped without it.
            TrapsManager traps = extras.GetComponentInChildren<TrapsManager>(true);
            // Replaces the set-up's trap list with the one given trap.
            traps.trapManagers = new[] { trap(traps.gameObject) };
        };
    }

    // The cycle: a ring of radius 3 that OBROTRA must stay in (it stands still here), an eye shooting (electric) lasers at
    // him once he is out of it, and Blue Thugs sent three at a time.
    public static BaseTrapClass CycleTrap(GameObject parent)
    {
        GameObject go = EnemyFixtures.Child(parent, "Cycle Trap");
        GameObject ring = EnemyFixtures.Child(go, "Ring", typeof(CircleCollider2D));
        ring.GetComponent<CircleCollider2D>().isTrigger = true;
        ring.GetComponent<CircleCollider2D>().radius = 3f;
        CycleTrapManager cycle = go.AddComponent<CycleTrapManager>();
        cycle.cycleTrapCollider = ring.AddComponent<CycleTrapCollider>();
        cycle.cycleMovement = ring.AddComponent<CycleTrapMovement>();
        // A speed of 0 keeps the ring in place, and a destination scale of one keeps its radius at
        // 3.
        cycle.cycleMovement.moveSpeed = 0f;
        cycle.cycleScaler = ring.AddComponent<CycleTrapScaler>();
        cycle.cycleScaler.destinationScale = Vector3.one;
        cycle.eyeTrapMovement = EnemyFixtures.Child(go, "Eye", typeof(CycleTrapEyeMovement)).GetComponent<CycleTrapEyeMovement>();
        // The eye follows the ring's transform.
        cycle.eyeTrapMovement.eyeTranform = ring.transform;
        cycle.cycleEnemySpanwer = EnemyFixtures.Child(go, "Spawner", typeof(CycleTrapSpawner)).GetComponent<CycleTrapSpawner>();
        cycle.cycleEnemySpanwer.prefab = Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug");
        GameObject shooterGo = EnemyFixtures.Child(go, "Shooter");
        shooterGo.transform.position = new Vector3(0f, 6f, 0f);
        cycle.shooter = shooterGo.AddComponent<CycleTrapLaserShooter>();
        cycle.shooter.shooetPoint = shooterGo.transform;
        cycle.shooter.delay = 0.5f;
        // Two lasers, with a delay of 0.5.
        cycle.shooter.lasersToSpawn = 2;
        // A separate prefab rather than a child of the trap.
        GameObject laser = EngineHost.CreatePrefab("Laser", typeof(BoxCollider2D));
        laser.GetComponent<BoxCollider2D>().isTrigger = true;
        cycle.shooter.laserPrefab = laser.AddComponent<CycleTrapLaser>();
        cycle.shooter.laserPrefab._ownerId = CanDamageID.ID.Trap;
        cycle.shooter.laserPrefab._damageType = DamageType.ELECTRICITY;
        return cycle;
    }

    // A 2 x 2 grid of floor slots around (0, -2) (one safe per round, the others lit to hurt) with side lasers.
    public static BaseTrapClass GridTrap(GameObject parent)
    {
        GameObject go = EnemyFixtures.Child(parent, "Grid Trap");
        GameObject gridGo = EnemyFixtures.Child(go, "Grid");
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = EnemyFixtures.Child(gridGo, "Slot " + i, typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(GridSlot));
            // i from 0 to 3 gives (-2, -1), (2, -1), (-2, -3) and (2, -3), centred on (0, -2).
            slot.transform.position = new Vector3(i % 2 == 0 ? -2f : 2f, i < 2 ? -1f : -3f, 0f);
            slot.GetComponent<BoxCollider2D>().isTrigger = true;
            // 3.8 by 1.8 against centres 4 and 2 apart leaves a 0.2 gap between neighbouring
            // slots.
            slot.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 1.8f);
        }
        GridManager grid = gridGo.AddComponent<GridManager>();
        grid._ownerId = CanDamageID.ID.Trap;
        grid.initialDelay = 0.2f;
        grid.flashDelay = 0.1f;
        grid.flashTimes = 2;
        grid.safeSlots = 1;
        grid.deactivateDuration = 1f;
        grid.trapActivation = 2;
        GridLasers lasers = EnemyFixtures.Child(go, "Lasers", typeof(GridLasers)).GetComponent<GridLasers>();
        lasers.leftSide = EnemyFixtures.Child(lasers.gameObject, "Left", typeof(GridSideDamager)).GetComponent<GridSideDamager>();
        lasers.rightSide = EnemyFixtures.Child(lasers.gameObject, "Right", typeof(GridSideDamager)).GetComponent<GridSideDamager>();
        GridTrapManager manager = go.AddComponent<GridTrapManager>();
        manager.gridTrapManager = grid;
        manager.lasers = lasers;
        return manager;
    }

    // The slaughterhouse: the arena's enemy list (Resources "Arena/ArenaList"), the picker and the arena's controller;
    // its swarm runs as a level's.
    public static void BuildSlaughterHouse(GameObject extras)
    {
        // Finds the Swarm Manager that BuildScene made, active, before the extras.
        Object.FindObjectOfType<SwarmManager>().swarmMode = SwarmMode.LEVEL;
        ArenaList arena = ScriptableObject.CreateInstance<ArenaList>();
        foreach (string name in new[] { "Blue Thug", "Illuminati Assassin", "Poo Monster" })
        {
            // Poo Monster is listed but left out of the arena; the other two are in.
            arena.enemiesList.Add(new ArenaItem { enemy = Resources.Load<EnemyBase>("Prefabs/Enemies/" + name), isIncludedOnTheArena = name != "Poo Monster" });
        }
        // Registered before the slaughterhouse components wake, which happens only when the extras
        // root is turned on.
        EngineHost.RegisterResource("Arena/ArenaList", arena);
        MenuFixtures.RegisterPanel("Weapon equip Panel", typeof(GameplayPanel));
        GameObject picker = EnemyFixtures.Child(extras, "Enemy Selection", typeof(RectTransform));
        MenuFixtures.Add(picker, typeof(EnemySelection), typeof(UIEnemyEntry));
        EnemyFixtures.Child(extras, "Slaughterhouse UI", typeof(UISlaughterHouseController));
        EnemyFixtures.Child(extras, "Slaughterhouse", typeof(SlaughterHouseManager));
    }
}
