/*
 * Builds a gameplay scene in code and registers the prefabs a round loads. BuildScene lays out the
 * area bounds, a camera rig with three spawn points, a swarm manager, either level or plain UI,
 * the extras, and last the requested GamePlayManager. Most groups are built on an inactive object
 * and activated only after their fields are set, so each component wakes into a complete
 * hierarchy. Register ties a scene name to BuildScene and rebuilds every shared prefab. Load then
 * opens the scene and waits for a new manager that has a PlayerManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// What a gameplay scene holds, built from the game's classes, and the prefabs a round loads from Resources.
// Use after BootTests.BootFresh():
//     GamePlayManager gm = GameplayScene.Load("Lab_Round_2");
// loads the round through the game's own loader (LoadingManager) and steps until GamePlayManager.Start has run.
// Round scripts, bosses and props go under the scene's ExtrasManager through the `extras` builder
// (build children first, then add components); other GamePlayManager kinds through Load<T>.
public static class GameplayScene
{
    /// <summary>
    /// This is the scene that holds only a LoadingManager object, registered by Register.
    /// </summary>
    public const string LoadingSceneName = "Loading";

    // Floor the characters walk on, and what the camera may show.
    public static readonly Vector3 FloorMin = new Vector3(-12f, -6f, 0f);
    public static readonly Vector3 FloorMax = new Vector3(12f, 2f, 0f);

    public static GamePlayManager Load(string sceneName, Action<GameObject> extras = null)
    {
        return Load<GamePlayManager>(sceneName, extras);
    }

    public static T Load<T>(string sceneName, Action<GameObject> extras = null) where T : GamePlayManager
    {
        Register<T>(sceneName, extras);
        // The manager from before the load is kept so the wait below needs a different instance.
        // On a reload of the same scene, the old manager would otherwise satisfy it at once.
        GamePlayManager previous = Manager();
        LoadingManager.LoadScene(sceneName);
        // The wait is up to 10 seconds for a new manager whose PlayerManager is set. If none
        // comes, it throws InvalidOperationException naming the scene.
        if (!EngineHost.RunUntil(() => Manager() != null && Manager() != previous && Manager().PlayerManager != null, 10f))
        {
            throw new InvalidOperationException("the scene " + sceneName + " did not start");
        }
        // One more 1/30 step runs after the manager appears, before it is handed back.
        EngineHost.Step(1f / 30f);
        return (T)Manager();
    }

    // Registers the scene's builder and the prefabs its round loads; LoadingManager.LoadScene(sceneName) then opens it.
    public static void Register<T>(string sceneName, Action<GameObject> extras = null) where T : GamePlayManager
    {
        // The loading scene is registered again on every call, and its builder makes a bare object
        // with a LoadingManager.
        EngineHost.RegisterScene(LoadingSceneName, () => new GameObject("Loading", typeof(LoadingManager)));
        // The builder closes over the manager type, scene name and extras. Every load of this
        // name, reloads included, builds a fresh scene from them.
        EngineHost.RegisterScene(sceneName, () => BuildScene(typeof(T), sceneName, extras));
        // Each call rebuilds and re-registers all the shared prefabs.
        RegisterPrefabs();
    }

    public static GamePlayManager Manager()
    {
        // This stays null until BuildScene's last step has added the manager, and Load's wait
        // relies on that.
        return UnityEngine.Object.FindObjectOfType<GamePlayManager>();
    }

    public static Player Player(GamePlayManager gm)
    {
        // The as-cast yields null if the PlayerManager's player is not a Player.
        return gm.PlayerManager.Player as Player;
    }

    // An enemy prefab at "Prefabs/Enemies/<name>": a thug with its states, as the level data names them.
    public static ThugBrain RegisterEnemy(string name, float life = 30f)
    {
        GameObject go = EngineHost.CreatePrefab(name);
        // The Enemy tag is set on the root, as Body does for the other kinds.
        go.tag = "Enemy";
        GameObject rig = Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        // The thug's Attack clip gets an ATTACK event at 0.2 into it.
        AttackEvents(rig.GetComponent<Animator>(), AnimationEvents.ATTACK, 0.2f, "Attack");
        Child(go, "UI Point");
        go.AddComponent<BoxCollider2D>();
        ThugBrain thug = go.AddComponent<ThugBrain>();
        thug.Name = name;
        thug.life = life;
        thug.SwarmState = new MeleeSwarmState();
        thug.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        thug.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        thug.IdleState = new EnemyIdleState();
        thug.DeadState = new EnemyDeadState();
        thug.DamageState = new EnemyDamageState();
        thug.decision = new DecisionState();
        thug.fallState = new FallState();
        thug.entryState = new JumpEntryState();
        // Each thug gets its own set of special states, and EnemyKindsFixtures copies this set
        // from the Blue Thug. The knockback curve runs from 1 at time 0 to 0 at time 1.
        thug.specialBehavior = new SpecialBehaviorStates
        {
            TurnDwarfState = new TurnDwarfState(),
            DwarfBehaviorState = new DwarfBehaviourState(),
            DwarfState = new DwarfDeathState(),
            StunState = new StunState(),
            ElectrifiedState = new EnemyElectrifiedState(),
            RaptureState = new RaptureState(),
            ThawedState = new ThawedState(),
            FistedState = new FistedState(),
            KnockBackState = new EnemyKnockBack { knockBackCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f)) }
        };
        EngineHost.RegisterResource("Prefabs/Enemies/" + name, thug);
        return thug;
    }

    // A throwable weapon's projectile at "Prefabs/Weapons/<name>", of which the player's weapons pool keeps copies.
    public static ThrowingWeapon RegisterThrowable(string weaponName)
    {
        // The projectile is a sprite carrying a Player-owned ThrowingWeapon. The GameObject is
        // registered, not the component.
        GameObject go = EngineHost.CreatePrefab(weaponName, typeof(SpriteRenderer));
        ThrowingWeapon throwable = go.AddComponent<ThrowingWeapon>();
        throwable._ownerId = CanDamageID.ID.Player;
        EngineHost.RegisterResource("Prefabs/Weapons/" + weaponName, go);
        return throwable;
    }

    // Holds the button down (true) or lets it go (false) on the on-screen controls the player reads.
    public static void Button(string name, bool down)
    {
        // This sets the button's state without stepping. Tap below steps a frame after each
        // change.
        EngineHost.SetButton(name, down);
    }

    // Presses and releases a button over a few frames, as a tap.
    public static void Tap(string name)
    {
        EngineHost.SetButton(name, true);
        // One 1/30 step after each change puts the press and the release on separate frames.
        EngineHost.Step(1f / 30f);
        EngineHost.SetButton(name, false);
        EngineHost.Step(1f / 30f);
    }

    public static void BuildScene(Type managerType, string sceneName, Action<GameObject> extras)
    {
        GameObject areaGo = new GameObject("Area");
        // The area stays inactive until all four bound transforms are placed.
        areaGo.SetActive(false);
        Area area = areaGo.AddComponent<Area>();
        area.playerBoundsMin = Child(areaGo, "Floor Min").transform;
        // The player's floor runs from x -12 to 12 and y -6 to 2.
        area.playerBoundsMin.position = FloorMin;
        area.playerBoundsMax = Child(areaGo, "Floor Max").transform;
        area.playerBoundsMax.position = FloorMax;
        area.cameraBoundsMin = Child(areaGo, "Camera Min").transform;
        // The camera bounds, ±25 by ±10, are wider than the floor on every side.
        area.cameraBoundsMin.position = new Vector3(-25f, -10f, 0f);
        area.cameraBoundsMax = Child(areaGo, "Camera Max").transform;
        area.cameraBoundsMax.position = new Vector3(25f, 10f, 0f);
        areaGo.SetActive(true);

        GameObject rig = new GameObject("Camera Rig");
        // The rig stays inactive until the camera, the spawn points and CameraManager are all in
        // place.
        rig.SetActive(false);
        GameObject cam = Child(rig, "Main Camera", typeof(Camera), typeof(CameraFollow));
        cam.tag = "MainCamera";
        // An orthographic size of 5 shows 10 world units vertically.
        cam.GetComponent<Camera>().orthographicSize = 5f;
        GameObject points = Child(cam, "Spawn Points");
        SpawnPoint(points, SpawnSides.LEFT, new Vector3(-14f, -2f, 0f));
        SpawnPoint(points, SpawnSides.RIGHT, new Vector3(14f, -2f, 0f));
        SpawnPoint(points, SpawnSides.TOP, new Vector3(0f, 8f, 0f));
        // SpawnPointsSet is added only after its three points exist.
        points.AddComponent<SpawnPointsSet>();
        rig.AddComponent<CameraManager>();
        rig.SetActive(true);

        // The swarm manager's wavePause is 1.
        new GameObject("Swarm Manager").AddComponent<SwarmManager>().wavePause = 1f;

        GameObject ui = new GameObject("UI Manager");
        ui.SetActive(false);
        // A scene that the level loader knows gets the level UI with its round-start banner. Any
        // other scene gets a plain UIManager.
        if (PrefabMonoSingleton<GameManager>.Instance.levelLoader.GetLevelDetailsbySceneName(sceneName) != null)
        {
            UILevelManager levelUi = ui.AddComponent<UILevelManager>();
            GameObject banner = Child(ui, "Round Start", typeof(UIRoundStart));
            levelUi.roundStart = banner.GetComponent<UIRoundStart>();
            levelUi.roundStart.levelText = Child(banner, "Level", typeof(Text)).GetComponent<Text>();
            levelUi.roundStart.roundText = Child(banner, "Round", typeof(Text)).GetComponent<Text>();
            // The banner's Animator sits on its own child and is not kept in a field.
            Child(banner, "Banner", typeof(Animator));
        }
        else
        {
            ui.AddComponent<UIManager>();
        }
        ui.SetActive(true);

        GameObject extrasGo = new GameObject("Extras");
        extrasGo.SetActive(false);
        if (extras != null)
        {
            // The extras builder runs on the inactive Extras object before ExtrasManager is added,
            // so the manager wakes with the builder's objects already in place.
            extras(extrasGo);
        }
        extrasGo.AddComponent<ExtrasManager>();
        extrasGo.SetActive(true);

        // The manager comes last, when everything else in the scene exists. It is the object
        // Manager() finds and Load waits for.
        new GameObject("Gameplay Manager").AddComponent(managerType);
    }

    static void RegisterPrefabs()
    {
        EngineHost.RegisterResource("Prefabs/Playerforms/OBROTRA", BuildPlayer());
        EngineHost.RegisterResource("Prefabs/Playerforms/BEAST", BuildBeast());
        EngineHost.RegisterResource("Prefabs/Gameplay UI Canvas", BuildGameplayCanvas());
        EngineHost.RegisterResource("Prefabs/Game/EnemyDecorations", BuildEnemyDecorations());
        EngineHost.RegisterResource("Prefabs/Droppable Items/Illumi Token", PickUp<IllumiPickUp>("Illumi Token"));
        EngineHost.RegisterResource("Prefabs/Droppable Items/Illumi Bucket", PickUp<IllumiPickUp>("Illumi Bucket"));
        EngineHost.RegisterResource("Prefabs/Droppable Items/Health", PickUp<HealthPickUp>("Health"));
        EngineHost.RegisterResource("HCSystem", BuildWallet());
        EngineHost.RegisterResource("Prefabs/UI/Panels/Level Completed Panel", BuildLevelCompleted());
        EngineHost.RegisterResource("Prefabs/UI/Panels/Game Over Panel", BuildGameOver());
        EngineHost.RegisterResource("Prefabs/UI/Panels/Pause Panel", BuildPause());
        RegisterThrowable("BRICK");
        // Each name becomes a plain thug with 30 life. EnemyKindsFixtures builds its own Poo
        // Monster under the same path later.
        foreach (string enemy in new[] { "Blue Thug", "Red Thug", "Green Thug", "Poo Monster", "Cosplayer Thug", "Makeup Monkey", "Illuminati Cult Member", "Illuminati Assassin" })
        {
            RegisterEnemy(enemy);
        }
    }

    static Player BuildPlayer()
    {
        GameObject go = EngineHost.CreatePrefab("OBROTRA");
        go.tag = "Player";
        GameObject rig = Child(go, "Rig", typeof(Animator));
        GameObject pressB = Child(rig, "Press B", typeof(Animator));
        Animator animator = rig.GetComponent<Animator>();
        // Both calls use time 0.1. The Attack clip is in both lists, so it carries an ATTACK event
        // and a MELEE_ATTACK event.
        AttackEvents(animator, AnimationEvents.ATTACK, 0.1f, "Attack", "Combo 1", "Combo 2", "Combo 3", "Combo 4", "Combo 5", "Combo 6", "Charge", "DodgeAttack");
        AttackEvents(animator, AnimationEvents.MELEE_ATTACK, 0.1f, "Attack", "SCombo 1", "SCombo 2", "MCombo 1", "MCombo 2", "LCombo 1", "LCombo 2", "ThrowWeapon");
        PlayerAnimator playerAnimator = rig.AddComponent<PlayerAnimator>();
        playerAnimator.pressBAnimator = pressB.GetComponent<Animator>();

        GameObject combatGo = Child(go, "Combat");
        // Four impact animators are made here and assigned below by index to slash, medium, long
        // and punch.
        Animator[] sparks = new Animator[4];
        for (int i = 0; i < sparks.Length; i++)
        {
            sparks[i] = Child(combatGo, "Spark " + i, typeof(Animator)).GetComponent<Animator>();
        }
        PlayerCombat combat = combatGo.AddComponent<PlayerCombat>();
        combat._ownerId = CanDamageID.ID.Player;
        combat.slashHitImpact = sparks[0];
        combat.mediumHitImpact = sparks[1];
        combat.longHitIMpact = sparks[2];
        combat.punchHitIMpact = sparks[3];

        // One object carries both the pick-up box collider and the block circle collider. The
        // interactive collider is a separate tagged child.
        GameObject collidersGo = Child(go, "Colliders", typeof(BoxCollider2D), typeof(CircleCollider2D));
        PlayerColliders colliders = collidersGo.AddComponent<PlayerColliders>();
        colliders.pickUpCollider = collidersGo.GetComponent<BoxCollider2D>();
        colliders.blockCollider = collidersGo.GetComponent<CircleCollider2D>();
        colliders.interactiveCollider = Child(collidersGo, "Interactive", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        colliders.interactiveCollider.tag = "InteractiveCollider";

        Child(go, "Beast Point").tag = TagNames.BeastPoint;

        GameObject charge = Child(go, "Charge Indicator");
        // The charge indicator starts hidden.
        charge.SetActive(false);
        UIChargeIndicator indicator = charge.AddComponent<UIChargeIndicator>();
        indicator.chargeIndicator = Child(charge, "Fill", typeof(Image)).GetComponent<Image>();
        indicator.chargeIndicatorBackground = Child(charge, "Background", typeof(Image)).GetComponent<Image>();

        // This is a plain object, not a component. Its pool and hand sprites are wired here before
        // it is handed to the player.
        WeaponEquipmentManager weapons = new WeaponEquipmentManager();
        weapons.WeaponPool = Child(go, "Weapons Pool", typeof(WeaponsPool)).GetComponent<WeaponsPool>();
        weapons.leftHand = Child(rig, "Left Hand", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        weapons.rightHand = Child(rig, "Right Hand", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        weapons.thumb = Child(rig, "Thumb", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();

        go.AddComponent<BoxCollider2D>();
        Player player = go.AddComponent<Player>();
        // Combat and player point at each other, and both links are set before the prefab is
        // returned.
        combat.player = player;
        player.combat = combat;
        player.weaponManager = weapons;
        player.moveState = new PlayerMoveState();
        player.attackState = new PlayerAttackState();
        player.weaponAttackState = new PlayerWeaponAttackState();
        player.specialWeaponAttackState = new PlayerSpecialWeaponAttackState();
        player.dodgeState = new PlayerDodgeState { smokeTrail = Child(go, "Smoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
        player.throwWeaponState = new PlayerThrowWeaponState();
        player.throwState = new PlayerThrowState();
        player.chargingState = new PlayerChargingState { chargeIndicator = indicator };
        player.chargeState = new PlayerChargeState();
        player.damageState = new PlayerDamageState();
        player.knockBackState = new PlayerKnockBack();
        player.dodgeAttackState = new PlayerDodgeAttackState();
        player.fakeDeathState = new PlayerFakeDeathState();
        player.ressurectionState = new PlayerRessurectionState();
        player.bubbleState = new PlayerBubbleState();
        return player;
    }

    // Saved inactive, as its OnEnable needs what Init gives it.
    static Beast BuildBeast()
    {
        GameObject go = EngineHost.CreatePrefab("BEAST");
        go.SetActive(false);
        GameObject rig = Child(go, "Rig", typeof(Animator));
        AttackEvents(rig.GetComponent<Animator>(), AnimationEvents.ATTACK, 0.1f, "Attack");
        PlayerBeastAnimator animator = rig.AddComponent<PlayerBeastAnimator>();
        GameObject combatGo = Child(go, "Combat", typeof(BeastCombat));
        go.AddComponent<BoxCollider2D>();
        Beast beast = go.AddComponent<Beast>();
        // The beast animator's controller field points back to the beast, as the combat's player
        // field does.
        animator._playerController = beast;
        beast.combat = combatGo.GetComponent<BeastCombat>();
        beast.combat.player = beast;
        beast.combat._ownerId = CanDamageID.ID.Player;
        beast.moveState = new BeastMoveState();
        beast.attackState = new BeastAttackState();
        beast.beastTheme = new AudioPrefab();
        return beast;
    }

    static UIGamePlay BuildGameplayCanvas()
    {
        GameObject go = EngineHost.CreatePrefab("Gameplay UI Canvas", typeof(RectTransform), typeof(Canvas));

        GameObject bar = Child(go, "Health And Beast");
        UIHealthAndBeastBar healthAndBeast = bar.AddComponent<UIHealthAndBeastBar>();
        healthAndBeast.hitPoints = Child(bar, "Hit Points", typeof(Image)).GetComponent<Image>();
        healthAndBeast.head = Child(bar, "Head", typeof(Image)).GetComponent<Image>();
        healthAndBeast.beastBar = Child(bar, "Beast Bar", typeof(Image)).GetComponent<Image>();
        healthAndBeast.beastHead = Child(bar, "Beast Head", typeof(Image)).GetComponent<Image>();

        GameObject wheelGo = Child(go, "Weapon Wheel");
        GameObject handler = Child(wheelGo, "Handler", typeof(RectTransform));
        UIWheel wheel = wheelGo.AddComponent<UIWheel>();
        wheel.handler = handler.GetComponent<RectTransform>();
        // The wheel slot is built as its own prefab and given to the wheel as its UISlot.
        wheel.UISlot = BuildWheelSlot();

        GameObject scoreGo = Child(go, "Score", typeof(UIScore));
        UIScore score = scoreGo.GetComponent<UIScore>();
        score.scoreText = Child(scoreGo, "Text", typeof(Text)).GetComponent<Text>();

        GameObject comboGo = Child(go, "Combo", typeof(Animator), typeof(UICombo));
        UICombo combo = comboGo.GetComponent<UICombo>();
        combo.comboText = Child(comboGo, "Text", typeof(Text)).GetComponent<Text>();

        GameObject controlsGo = Child(go, "Controls", typeof(UIControlsManager));
        UIControlsManager controls = controlsGo.GetComponent<UIControlsManager>();
        // The left-hand and right-hand sets are built alike by MobileControls.
        controls.leftHandControls = MobileControls(controlsGo, "Left Hand Controls");
        controls.rightHandControls = MobileControls(controlsGo, "Right Hand Controls");

        UIGamePlay gameplay = go.AddComponent<UIGamePlay>();
        gameplay.healthAndBeast = healthAndBeast;
        gameplay.uiWheel = wheel;
        gameplay.score = score;
        gameplay.combo = combo;
        gameplay.controls = controls;
        // The pause button is kept as a GameObject that carries an Image and a Button.
        gameplay.pauseButton = Child(go, "Pause", typeof(Image), typeof(Button));
        return gameplay;
    }

    static UIWheelSlot BuildWheelSlot()
    {
        GameObject go = EngineHost.CreatePrefab("Wheel Slot", typeof(RectTransform));
        UIWheelSlot slot = go.AddComponent<UIWheelSlot>();
        slot.weaponIcon = Child(go, "Icon", typeof(Image)).GetComponent<Image>();
        slot.durabilityImage = Child(go, "Durability", typeof(Image)).GetComponent<Image>();
        slot.weaponTypeImage = Child(go, "Type", typeof(Image)).GetComponent<Image>();
        slot.background = Child(go, "Background", typeof(Image)).GetComponent<Image>();
        slot.chargePower = Child(go, "Charge", typeof(Image)).GetComponent<Image>();
        slot.brokenWeapon = Child(go, "Broken", typeof(Image)).GetComponent<Image>();
        slot.banner = Child(go, "Banner");
        slot.chargedCounter = Child(go, "Charges", typeof(Text)).GetComponent<Text>();
        return slot;
    }

    static UIMobileControls MobileControls(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, typeof(UIMobileControls));
        UIMobileControls controls = go.GetComponent<UIMobileControls>();
        controls.joystickBackground = Child(go, "Joystick Background", typeof(Image)).GetComponent<Image>();
        controls.joystick = Child(go, "Joystick", typeof(Image)).GetComponent<Image>();
        controls.attack = Child(go, "Attack", typeof(Image)).GetComponent<Image>();
        controls.action = Child(go, "Action", typeof(Image)).GetComponent<Image>();
        controls.weaponSwap = Child(go, "Swap", typeof(Image)).GetComponent<Image>();
        // The joystick component is added last, after the images it sits among exist.
        controls.joystickControls = go.AddComponent<UnityStandardAssets.CrossPlatformInput.Joystick>();
        return controls;
    }

    static EnemyUI BuildEnemyDecorations()
    {
        GameObject go = EngineHost.CreatePrefab("EnemyDecorations");
        GameObject bar = Child(go, "Health Bar");
        // This child is created by name only and is not kept in any field.
        Child(go, "Person Zapped");
        UIEnemyHealthBar healthBar = bar.AddComponent<UIEnemyHealthBar>();
        healthBar.enemyHealthBar = Child(bar, "Fill", typeof(Image)).GetComponent<Image>();
        EnemyUI enemyUi = go.AddComponent<EnemyUI>();
        enemyUi.healthBar = healthBar;
        // The stunned icon is the object the weapon test expects shown during a stun and hidden
        // after it.
        enemyUi.stunnedIcon = Child(go, "Stunned");
        return enemyUi;
    }

    static T PickUp<T>(string name) where T : PickUpBase
    {
        GameObject go = EngineHost.CreatePrefab(name);
        Child(go, "Art", typeof(Animator));
        go.AddComponent<CircleCollider2D>();
        T pickUp = go.AddComponent<T>();
        // Each pickup gets a fresh, non-null AudioPrefab.
        pickUp.audioPrefab = new AudioPrefab();
        return pickUp;
    }

    static GameObject BuildWallet()
    {
        GameObject go = EngineHost.CreatePrefab("HCSystem");
        // The Currency Wallet child carries a RectTransform and a CurrencyWallet. HCSystem and its
        // renderer sit on the root.
        Child(go, "Currency Wallet", typeof(RectTransform), typeof(CurrencyWallet));
        go.AddComponent<HCSystem>();
        go.AddComponent<HCSystemRenderer>();
        return go;
    }

    static T Panel<T>(string name) where T : GameplayPanel
    {
        // The panel is created as one prefab with a RectTransform and the panel component, then
        // returned as that component.
        return EngineHost.CreatePrefab(name, typeof(RectTransform), typeof(T)).GetComponent<T>();
    }

    // With its Illumi reward, counted up from the round_complete_illumi_reward setting.
    static LevelCompletePanel BuildLevelCompleted()
    {
        LevelCompletePanel panel = Panel<LevelCompletePanel>("Level Completed Panel");
        GameObject rewardGo = Child(panel.gameObject, "Reward", typeof(TMPro.TextMeshProUGUI));
        GameObject unit = Child(rewardGo, "Illumi", typeof(Image));
        // The Illumi unit image starts hidden, and the AwardAnimation uses it.
        unit.SetActive(false);
        AwardAnimation award = rewardGo.AddComponent<AwardAnimation>();
        award.unitImage = unit.GetComponent<Image>();
        award.gameObjectName = "Illumi Counter";
        LevelCompleteReward reward = rewardGo.AddComponent<LevelCompleteReward>();
        reward.textComponent = rewardGo.GetComponent<TMPro.TextMeshProUGUI>();
        reward.awardAnimation = award;
        return panel;
    }

    static UIGameOver BuildGameOver()
    {
        UIGameOver panel = Panel<UIGameOver>("Game Over Panel");
        panel.popUpAnimation = Child(panel.gameObject, "Animation", typeof(PopUpAnimation)).GetComponent<PopUpAnimation>();
        // The panel animates a single window.
        panel.AnimationObjects = new[] { Child(panel.gameObject, "Window", typeof(SimpleObjectAnimator)).GetComponent<SimpleObjectAnimator>() };
        panel.homebutton = Child(panel.gameObject, "Home");
        GameObject offer = Child(panel.gameObject, "Legendary");
        GameOverLegendaryWeapon legendary = offer.AddComponent<GameOverLegendaryWeapon>();
        legendary.weaponIcon = Child(offer, "Icon", typeof(Image)).GetComponent<Image>();
        legendary.weaponName = Child(offer, "Name", typeof(Text)).GetComponent<Text>();
        legendary.purchaseButton = Child(offer, "Buy", typeof(Image), typeof(Button)).GetComponent<Button>();
        legendary.costText = Child(offer, "Cost", typeof(Text)).GetComponent<Text>();
        legendary.damage = Child(offer, "Damage", typeof(Image)).GetComponent<Image>();
        legendary.speed = Child(offer, "Speed", typeof(Image)).GetComponent<Image>();
        legendary.durability = Child(offer, "Durability", typeof(Image)).GetComponent<Image>();
        panel.legendaryWeapon = legendary;
        return panel;
    }

    static UIPausePanel BuildPause()
    {
        UIPausePanel panel = Panel<UIPausePanel>("Pause Panel");
        panel.AnimationObjects = new[] { Child(panel.gameObject, "Window", typeof(SimpleObjectAnimator)).GetComponent<SimpleObjectAnimator>() };
        panel.homebutton = Child(panel.gameObject, "Home");
        panel.uiMissions = Child(panel.gameObject, "Missions", typeof(UIMissions)).GetComponent<UIMissions>();
        return panel;
    }

    static void SpawnPoint(GameObject parent, SpawnSides side, Vector3 position)
    {
        // The child takes the side's enum name, for example RIGHT.
        GameObject go = Child(parent, side.ToString());
        // The position is local to the camera's Spawn Points child, so each point moves with the
        // camera: 14 units to either side, or 8 above.
        go.transform.localPosition = position;
        go.AddComponent<SpawnPoint>().spawnSide = side;
    }

    // The clips' animation events: the attack frame of each clip calls AnimatorBase.AnimationTrigger.
    static void AttackEvents(Animator animator, AnimationEvents e, float time, params string[] clips)
    {
        foreach (string clip in clips)
        {
            // Every clip in the list gets the same event and the same time.
            EngineHost.AddAnimationEvent(animator, clip, time, "AnimationTrigger", e);
        }
    }

    // A child is parented before its components are added, so that it wakes up with its parent.
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // RectTransform goes to the constructor and is skipped in the loop below, so it is never
        // added twice. Without it the object gets a plain Transform.
        GameObject go = new GameObject(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new[] { typeof(RectTransform) } : new Type[0]);
        // Passing false keeps the new child at local zero under its parent, not at the world
        // origin.
        go.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
        {
            if (type != typeof(RectTransform))
            {
                go.AddComponent(type);
            }
        }
        return go;
    }
}
