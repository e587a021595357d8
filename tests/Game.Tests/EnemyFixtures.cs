/*
 * Builds enemies, bosses, traps and menus by hand for the tests. Child makes each named child, and
 * the builders wire the game's brains, states, animators and countdowns into prefabs or into a
 * scene's extras object. Many of them register the result with EngineHost.RegisterResource under
 * the Resources path the game loads. SetUpManager registers a scene whose builder runs
 * GameplayScene.BuildScene and then a setup callback on the scene's manager. LoadChallenge and
 * RegisterTutorial are built on SetUpManager. Hit, StartChallenge and ReadDialog drive a game that
 * is already running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Enemies, bosses and traps built from the game's classes for EnemyTests, BossTests, TrapTests and ChallengeTests,
// on top of GameplayScene (the round's scene and its prefabs).
// Every round state the round goes through, in order.
public class RoundRecorder : EventListener
{
    /// <summary>
    /// Filled in dispatch order from the moment the constructor registers with Eve.
    /// </summary>
    public List<RoundState> States = new List<RoundState>();

    public RoundRecorder()
    {
        // The handler receives a BaseEvent, so it is cast to read its State.
        Eve.Listen<E_RoundState>(e => States.Add((e as E_RoundState).State), this);
    }
}

public static class EnemyFixtures
{
    public static List<EnemyBase> Spawn(GamePlayManager gm, string prefab, int count)
    {
        // Loads the prefab from "Prefabs/Enemies/<prefab>" and lets the manager's Spawner create
        // count of them; the list is whatever SpawnEnemies returns.
        return gm.Spawner.SpawnEnemies(Resources.Load<EnemyBase>("Prefabs/Enemies/" + prefab), count);
    }

    public static void Hit(IDamageable target, float damage, DamageType type, CanDamageID.ID by = CanDamageID.ID.Player)
    {
        // Calls OnHit directly, with the player as the default attacker, 0 for its fourth argument
        // and null for its fifth, so no collision or animation is involved.
        target.OnHit(by, damage, type, 0f, null);
    }

    // Opens a daily challenge from the main menu (after MainMenuScene.Boot) as the player does: today's list on the
    // profile holds it, the Challenges tab shows its card and the card is chosen; the challenge's prefab
    // (Resources "Prefabs/Challenges/<id>") is the given one.
    public static ChallengeSceneManager LoadChallenge(string id, DailyChallenge challenge, Action<GameObject> extras = null)
    {
        // Holds only this challenge and is saved under "data9" before MainMenuScene.Enter below.
        ChallengesProgress progress = new ChallengesProgress { showedExplanationPopup = true };
        progress.challenges.Add(new ChallengeData(id));
        MobileSaveLoadManager.SaveData<ChallengesProgress>("data9", progress);
        // Whatever fields the caller set on the given object are what the game gets for this id.
        EngineHost.RegisterResource("Prefabs/Challenges/" + id, challenge);
        // The panel and popup names registered here are the ones ChallengeTests compares against.
        MenuFixtures.RegisterPanel("Challenge Panel", typeof(ChallengePanel));
        MenuFixtures.RegisterPopup("Challenge Completed Popup", typeof(PopUp));
        MenuFixtures.RegisterPopup("Challenge Failed Popup", typeof(PopUp));
        // The setup runs on each load of the "Challenges" scene, so every reload gets backgrounds
        // and a timer prefab.
        SetUpManager<ChallengeSceneManager>("Challenges", extras, manager =>
        {
            manager.LeftBackground = new GameObject("Left Background").AddComponent<SpriteRenderer>();
            manager.RightBackground = new GameObject("Right Background").AddComponent<SpriteRenderer>();
            // The timer's Text child is created first, then ChallengeTimer is added and given that
            // text.
            GameObject timer = EngineHost.CreatePrefab("Challenge Timer");
            UnityEngine.UI.Text text = Child(timer, "Text", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
            manager.timerPrefab = timer.AddComponent<ChallengeTimer>();
            manager.timerPrefab.timerComponent = text;
        });
        MainMenuScene.Enter();
        // Array.Find returns null when no TabButton has the CHALLENGES id, and OpenTab would then
        // throw.
        Array.Find(UnityEngine.Object.FindObjectsOfType<TabButton>(), b => b.ID == MainMenuTabNavigation.TabID.CHALLENGES).OpenTab();
        // One second of frames lets the tab show its card before FindObjectOfType looks for a
        // ChallengeCard.
        EngineHost.Run(1f);
        UnityEngine.Object.FindObjectOfType<ChallengeCard>().ChooseChallenge();
        // Waits up to 10 seconds for the gameplay manager and its PlayerManager; the result is not
        // checked, so after a timeout the return value may be null.
        EngineHost.RunUntil(() => GameplayScene.Manager() != null && GameplayScene.Manager().PlayerManager != null, 10f);
        // One frame at 30 frames per second after the manager appears, before it is returned.
        EngineHost.Step(1f / 30f);
        return (ChallengeSceneManager)GameplayScene.Manager();
    }

    // What the scene file sets on its GamePlayManager kind: `setup` runs after GameplayScene's builder, before Start,
    // each time the scene loads (the game reloads some scenes itself).
    public static void SetUpManager<T>(string sceneName, Action<GameObject> extras, Action<T> setup) where T : GamePlayManager
    {
        // Both registrations get the same extras callback.
        GameplayScene.Register<T>(sceneName, extras);
        EngineHost.RegisterScene(sceneName, () =>
        {
            GameplayScene.BuildScene(typeof(T), sceneName, extras);
            // FindObjectOfType hands setup the scene's T built by BuildScene just before.
            setup(UnityEngine.Object.FindObjectOfType<T>());
        });
    }

    // Tutorial part 1: the news paper (each of its clips ends in ShowScreen) opening with dialogs 1 and 2, the shop's
    // entrance a few steps right of OBROTRA, the cart ride (its clip ends in AnimationFinished) bringing an assassin
    // who shoots OBROTRA, and the scared OBROTRA; its thugs are the level's Blue Thug.
    public static void RegisterTutorial()
    {
        SetUpManager<TutorialManager>("Tutorial Part 1", null, tutorial =>
        {
            // Every tutorial object below is parented under the ExtrasManager's object.
            GameObject extras = UnityEngine.Object.FindObjectOfType<ExtrasManager>().gameObject;
            TutorialIntroNewsPaper paper = Child(extras, "News Paper", typeof(Animator), typeof(TutorialIntroNewsPaper)).GetComponent<TutorialIntroNewsPaper>();
            paper.dialogIds = new[] { "TUTORIAL_DIALOGUE_1", "TUTORIAL_DIALOGUE_2" };
            paper.obrotraAnimator = Child(paper.gameObject, "OBROTRA", typeof(Animator)).GetComponent<Animator>();
            // At one second of the "Play" clip the animator calls ShowScreen, and the entry state
            // starts that clip as soon as the animator runs.
            EngineHost.AddAnimationEvent(paper.GetComponent<Animator>(), "Play", 1f, "ShowScreen");
            EngineHost.SetEntryState(paper.GetComponent<Animator>(), "Play");
            GameObject door = Child(extras, "Shop Entrance", typeof(BoxCollider2D));
            // A trigger collider three units right of the origin, so the player walks into it.
            door.GetComponent<BoxCollider2D>().isTrigger = true;
            door.transform.position = new Vector3(3f, 0f, 0f);
            TutorialShopEntrance entrance = door.AddComponent<TutorialShopEntrance>();
            entrance.tutorialManager = tutorial;
            entrance.entryAnimation = Child(door, "Entry Animation", typeof(Animator));
            // The entry animation stays hidden until something activates it.
            entrance.entryAnimation.SetActive(false);
            GameObject cart = Child(extras, "Cart", typeof(Animator));
            // The cart's "Play" clip calls AnimationFinished at one second.
            EngineHost.AddAnimationEvent(cart.GetComponent<Animator>(), "Play", 1f, "AnimationFinished");
            tutorial.cartAnimation = cart.AddComponent<TutorialCartAnimation>();
            tutorial.cartAnimation.cameraPoint = Child(cart, "Camera Point").transform;
            GameObject go = Child(cart, "Assassin", typeof(BoxCollider2D));
            // The assassin starts inactive under the cart, at x = -4.
            go.SetActive(false);
            go.tag = "Enemy";
            go.transform.position = new Vector3(-4f, -0.21f, 0f);
            GameObject rig = Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
            // Halfway through "Range Attack", at 0.5 seconds, the rig passes
            // AnimationEvents.ATTACK to AnimationTrigger.
            EngineHost.AddAnimationEvent(rig.GetComponent<Animator>(), "Range Attack", 0.5f, "AnimationTrigger", AnimationEvents.ATTACK);
            GameObject pool = Child(go, "Shots", typeof(EnemyThrowablePool));
            Child(pool, "Shot", typeof(ThrowingWeapon)).SetActive(false);
            // The shot is inactive, so GetComponentInChildren needs its true argument to find it;
            // it is marked as an enemy's weapon.
            pool.GetComponentInChildren<ThrowingWeapon>(true)._ownerId = CanDamageID.ID.Enemy;
            TutorialAssasinBrain assassin = go.AddComponent<TutorialAssasinBrain>();
            assassin.IdleState = new EnemyIdleState();
            // Each shot from the assassin's range attack does 50 damage and leaves from the
            // assassin's own position.
            assassin.RangeAttackState = new EnemyRangeAttackState { projectilePool = pool.GetComponent<EnemyThrowablePool>(), shootPoint = go.transform, damage = 50 };
            // Reuses the Blue Thug prefab's specialBehavior, as RegisterTroll and BuildCloneCrate
            // also do.
            assassin.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
            tutorial.cartAnimation.assasins = new[] { assassin };
            // The cart is deactivated only after all its children are built.
            cart.SetActive(false);
            tutorial.obrotraScared = new GameObject("Scared OBROTRA").AddComponent<TutorialOBROTRAScared>();
            // The tutorial's enemy list holds the Blue Thug prefab itself, not a spawned copy.
            tutorial.enemies = new List<EnemyBase> { Resources.Load<EnemyBase>("Prefabs/Enemies/Blue Thug") };
        });
    }

    public static T ChallengePrefab<T>() where T : DailyChallenge
    {
        // The prefab is named after the challenge type and carries only that component; callers
        // fill in its fields.
        return EngineHost.CreatePrefab(typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    // The challenge panel's Start button.
    public static void StartChallenge()
    {
        // Uses the first ChallengePanel found, then steps one 1/30 s frame so that callers can
        // check the started state at once.
        UnityEngine.Object.FindObjectOfType<ChallengePanel>().StartChallenge();
        EngineHost.Step(1f / 30f);
    }

    // The effects the legendary weapons leave on enemies (SpecialWeaponsFeedback loads them).
    public static void RegisterWeaponEffects()
    {
        // Each effect is registered under "Prefabs/Game/Weapons/" with its own name.
        EngineHost.RegisterResource("Prefabs/Game/Weapons/Hesus Toast Ray", EngineHost.CreatePrefab("Hesus Toast Ray"));
        GameObject ice = EngineHost.CreatePrefab("Thaw's_Hammer_Freeze");
        // The freeze effect holds an animated "Ice" child.
        Child(ice, "Ice", typeof(Animator));
        EngineHost.RegisterResource("Prefabs/Game/Weapons/Thaw's_Hammer_Freeze", ice);
        EngineHost.RegisterResource("Prefabs/Game/Weapons/DwarfMaker_BloodSplat", EngineHost.CreatePrefab("DwarfMaker_BloodSplat"));
    }

    // The Internet Troll: blocks once when its health runs low, and types envelopes at the player.
    public static InternetTrollbrain RegisterTroll()
    {
        // Makes sure the shared enemy decorations have a charge warning before the troll is built.
        AddChargeWarning();
        GameObject go = EngineHost.CreatePrefab("Internet Troll");
        go.tag = "Enemy";
        Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        GameObject envelopes = Child(go, "Envelopes", typeof(EnvelopeLauncher));
        GameObject blockFx = Child(go, "Block", typeof(Animator));
        go.AddComponent<BoxCollider2D>();
        InternetTrollbrain troll = go.AddComponent<InternetTrollbrain>();
        // The troll starts with 60 life.
        troll.life = 60f;
        troll.typeWritingState = new TrollTypeWriting { envelopeLauncher = envelopes.GetComponent<EnvelopeLauncher>() };
        troll.SwarmState = new MeleeSwarmState();
        troll.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        troll.MeleeState = new InternetTrollMeleeAttack();
        // The block state plays the "Block" child's animator.
        troll.BlockState = new EnemyBlockState { blockEffect = blockFx.GetComponent<Animator>() };
        troll.IdleState = new EnemyIdleState();
        troll.DeadState = new EnemyDeadState();
        troll.DamageState = new EnemyDamageState();
        troll.decision = new DecisionState();
        troll.fallState = new FallState();
        troll.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
        // Registered under the path Spawn reads, so Spawn(gm, "Internet Troll", n) creates trolls
        // from it.
        EngineHost.RegisterResource("Prefabs/Enemies/Internet Troll", troll);
        return troll;
    }

    // The dialog box the round scripts open (PrefabMonoSingleton<UIDialogs> makes it from Resources "UIDialogs").
    public static void RegisterDialogs()
    {
        GameObject go = EngineHost.CreatePrefab("UIDialogs");
        UIHeadChatText left = Child(go, "Left", typeof(UIHeadChatText)).GetComponent<UIHeadChatText>();
        UIHeadChatText right = Child(go, "Right", typeof(UIHeadChatText)).GetComponent<UIHeadChatText>();
        // Both sides get the same three children: a name text, a dialog text and a head image.
        foreach (UIHeadChatText side in new[] { left, right })
        {
            side.Name = Child(side.gameObject, "Name", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
            side.dialog = Child(side.gameObject, "Text", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
            side.headImage = Child(side.gameObject, "Head", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        }
        GameObject button = Child(go, "Next", typeof(UnityEngine.UI.Image));
        GameObject background = Child(go, "Background");
        // The background starts inactive.
        background.SetActive(false);
        UIDialogs dialogs = go.AddComponent<UIDialogs>();
        dialogs.leftSide = left;
        dialogs.rightSide = right;
        dialogs.buttonImage = button.GetComponent<UnityEngine.UI.Image>();
        dialogs.dialogBackground = background;
        // Registered under "UIDialogs", the path named in the comment above.
        EngineHost.RegisterResource("UIDialogs", go);

        // The boss health bar has a RectTransform, a "Name" text and a "Health" image, and it is
        // registered as the component itself.
        GameObject bar = EngineHost.CreatePrefab("Boss Health", typeof(RectTransform));
        UIBossHealthBar health = bar.AddComponent<UIBossHealthBar>();
        health.bossName = Child(bar, "Name", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        health.health = Child(bar, "Health", typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>();
        EngineHost.RegisterResource("Prefabs/Boss Health", health);
    }

    // Taps the dialog's button until the dialog with this id has been read to its end.
    public static void ReadDialog(string id)
    {
        bool done = false;
        // The |= keeps done true once this id has completed, and completions of other ids leave it
        // as it is.
        UIDialogs.DialogWithIdCompletedDelegate completed = d => done |= d == id;
        UIDialogs.Event_DialogWithIdCompleted += completed;
        // Presses Next on every step until this dialog completes or 20 seconds pass, reading
        // through any dialogs before it.
        EngineHost.RunUntil(() => { UIDialogs.Instance.Next(); return done; }, 20f);
        // Unsubscribing before the check keeps the delegate from staying on the static event,
        // whether or not the method throws.
        UIDialogs.Event_DialogWithIdCompleted -= completed;
        if (!done)
        {
            throw new InvalidOperationException("the dialog " + id + " did not end");
        }
    }

    // Lab round 10: the Professor drives in from the right to his spot and fights with his states; LabsRound10 runs the round.
    public static void BuildProfessor(GameObject extras)
    {
        GameObject go = Child(extras, "Professor Probe");
        go.tag = "Boss";
        // Starts at x = 30, which is 22 units right of the (8, -2) spot that GoToPoint drives him
        // to at speed 10.
        go.transform.position = new Vector3(30f, -2f, 0f);
        GameObject rig = Child(go, "Rig", typeof(Animator));
        ProffesorProbeAnimator animator = rig.AddComponent<ProffesorProbeAnimator>();
        animator.behaviorAnimator = rig.GetComponent<Animator>();
        animator.engineAnimator = Child(rig, "Engine Art", typeof(Animator)).GetComponent<Animator>();
        animator.flameAnimator = Child(rig, "Flame", typeof(Animator)).GetComponent<Animator>();
        animator.exchaust1 = Child(rig, "Exhaust 1", typeof(Animator)).GetComponent<Animator>();
        animator.exchaust2 = Child(rig, "Exhaust 2", typeof(Animator)).GetComponent<Animator>();
        animator.exchaust3 = Child(rig, "Exhaust 3", typeof(Animator)).GetComponent<Animator>();
        animator.vulnerableEffects = Child(rig, "Vulnerable");

        ProbeCattleGuard guard = Child(go, "Cattle Guard", typeof(BoxCollider2D), typeof(ProbeCattleGuard)).GetComponent<ProbeCattleGuard>();
        // The cattle guard counts as the boss's weapon and deals 20 CHARGE_ATTACK damage.
        guard._ownerId = CanDamageID.ID.Boss;
        guard.damage = 20f;
        guard._damageType = DamageType.CHARGE_ATTACK;
        GameObject engine = Child(go, "Engine", typeof(BoxCollider2D), typeof(ProbeEngine));
        // The engine is tagged Boss like the body.
        engine.tag = "Boss";
        ProbeDropBarrels barrels = Child(go, "Barrels", typeof(ProbeDropBarrels)).GetComponent<ProbeDropBarrels>();
        // The barrels drop copies of the prefab that BuildBarrel makes.
        barrels.prefab = BuildBarrel();
        RocketLauncher missiles = Child(go, "Missiles", typeof(RocketLauncher)).GetComponent<RocketLauncher>();
        missiles.rocketPrefab = EngineHost.CreatePrefab("Missile", typeof(SpriteRenderer));
        WarningCountDown countDown = CountDown(go, "Countdown");
        UIProffesorProbeWarning warning = Warning(go, go.transform);

        ProffesorProbe probe = go.AddComponent<ProffesorProbe>();
        probe.life = 100f;
        probe.cattleguard = guard;
        probe.warningCountDown = countDown;
        probe.audioPrefabs = new[] { new AudioPrefab() };
        // Three audio ranges, each from 0 to 1, used with the single audio prefab above.
        probe.randomAudioRanges = new[] { new Range(0, 1), new Range(0, 1), new Range(0, 1) };
        probe.GoToPoint = new ProffesorProbInitGoIn { targetPosition = new Vector2(8f, -2f), speed = 10f };
        // Each missile attack launches one missile and can also drop barrels.
        probe.launchMissilesState = new ProffesorLaunchMissiles { dropBarrels = barrels, missileLauncher = missiles, missiles = 1 };
        probe.chairError = new ProffesorChairError { engine = engine.GetComponent<ProbeEngine>() };
        probe.GoOutAndIn = new ProffesorGoOutAndIn { warning = warning };
        probe.GoOutOfScreen = new ProffesorGoOutOfTheScreen { warning = warning };
        probe.decision = new ProffesorDecision();

        // The round script goes on the extras object and is given the probe.
        extras.AddComponent<LabsRound10>().proffesorProbe = probe;
    }

    // The enemies' decorations with the warning that precedes a charge (the chargers' states need it).
    public static void AddChargeWarning()
    {
        EnemyUI decorations = Resources.Load<GameObject>("Prefabs/Game/EnemyDecorations").GetComponent<EnemyUI>();
        // If the loaded decorations already have a charge warning, nothing is added, so repeated
        // calls from RegisterTroll and BuildCloneCrate add at most one.
        if (decorations.chargeWarning == null)
        {
            // It sits three levels under the decorations: it looks up to the enemy (parent.parent.parent.parent).
            GameObject pivot = Child(Child(decorations.gameObject, "Charge"), "Pivot");
            decorations.chargeWarning = Child(pivot, "Charge Warning", typeof(Animator), typeof(UIEnemyCharge)).GetComponent<UIEnemyCharge>();
        }
    }

    // Tower round 6: breaking the WeaponX crate lets the OBROTRA clone out, and the round starts.
    public static void BuildCloneCrate(GameObject extras)
    {
        AddChargeWarning();
        GameObject crateGo = Child(extras, "WeaponX Crate", typeof(Animator), typeof(BoxCollider2D), typeof(WeaponXCrate));
        // The crate sits one unit right of the origin.
        crateGo.transform.position = new Vector3(1f, 0f, 0f);
        GameObject go = Child(extras, "OBROTRA Clone");
        go.tag = "Enemy";
        Child(go, "Rig", typeof(Animator), typeof(AnimatorBase));
        go.AddComponent<BoxCollider2D>();
        OBROTRACloneBrain clone = go.AddComponent<OBROTRACloneBrain>();
        clone.Name = "OBROTRA Clone";
        clone.life = 100f;
        clone.SwarmState = new MeleeSwarmState();
        clone.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        clone.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        clone.IdleState = new EnemyIdleState();
        clone.DeadState = new EnemyDeadState();
        clone.DamageState = new EnemyDamageState();
        clone.decision = new DecisionState();
        clone.fallState = new FallState();
        // Besides the usual melee states, the clone gets a jump entry, a charge, a rush and a back
        // flip.
        clone.entryState = new JumpEntryState();
        clone.chargingState = new EnemyChargingState();
        clone.rushState = new OBROTRACloneRush();
        clone.backFlip = new OBROTRACloneBackFlip();
        clone.specialBehavior = Resources.Load<ThugBrain>("Prefabs/Enemies/Blue Thug").specialBehavior;
        TowerRound6 round = extras.AddComponent<TowerRound6>();
        round.weaponXCrate = crateGo.GetComponent<WeaponXCrate>();
        round.obrotraClone = clone;
    }

    // Sewers round 10: Poopy Pie floats after the player, falls down to be hit, and runs the round with SewersRound10;
    // on a first play the activation floor under the player's start opens the intro dialog.
    public static void BuildPoopyPie(GameObject extras)
    {
        // The activation floor is a trigger collider on the extras object.
        Child(extras, "ActivationFloorAct", typeof(BoxCollider2D), typeof(SewerBossActivationCollider)).GetComponent<BoxCollider2D>().isTrigger = true;
        GameObject go = Child(extras, "Poopy Pie", typeof(BoxCollider2D));
        go.tag = "Boss";
        // Poopy Pie starts at (8, -2).
        go.transform.position = new Vector3(8f, -2f, 0f);
        Child(go, "Rig", typeof(Animator), typeof(FloatingPoopyPieAnimator));
        GameObject sitting = Child(go, "Sitting Poopy Pie", typeof(Animator));
        SittingPoopyPie sittingPoopyPie = sitting.AddComponent<SittingPoopyPie>();
        sittingPoopyPie.body = Child(sitting, "Body");
        sittingPoopyPie.rightLeg = Child(sitting, "Right Leg");
        sittingPoopyPie.leftLeg = Child(sitting, "Left Leg");
        sittingPoopyPie.jumpThroughSewers = Child(sitting, "Jump");

        PoopyPie poopy = go.AddComponent<PoopyPie>();
        poopy.life = 100f;
        poopy.toot = Child(go, "Toot");
        poopy.redArea = Child(go, "Red Area");
        poopy.collider2d = go.GetComponent<BoxCollider2D>();
        poopy.changePoopyWait = new PoopyPieChangesPoopy { bodyGroup = Child(go, "Body Group"), sittingPoopyPie = sittingPoopyPie };
        // Both the chase and the up-and-down move run at speed 3 for 3 seconds.
        poopy.chasePlayer = new PoopyPieChasePlayer { speed = 3f, chaseDuration = 3f };
        poopy.moveUpDown = new PoopyPieMoveUpDown { speed = 3f, chaseDuration = 3f, launcher = Child(go, "Fireballs", typeof(PoopFireBallLauncher)).GetComponent<PoopFireBallLauncher>() };
        // While down, Poopy Pie stays hittable through its "Hit Box" collider for 3 seconds, shown
        // by its own countdown.
        poopy.isdown = new PoopyIsDownState { countDown = CountDown(go, "Countdown"), boxCollider = Child(go, "Hit Box", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>(), downDuration = 3f };
        poopy.goToThrone = new PoopyPieGoToThrone { speed = 3f };
        poopy.decision = new PoopyPieDecision();

        extras.AddComponent<SewersRound10>().poopyPie = poopy;
    }

    // A drawbridge over water: after stayUpDuration it drops (its "Drop" clip opens the water), and whoever stands
    // on the water within halfSize of the bridge drowns.
    public static Bridge BuildBridge(GameObject parent, Vector2 halfSize)
    {
        GameObject go = Child(parent, "Bridge", typeof(Animator), typeof(BoxCollider2D));
        Animator animator = go.GetComponent<Animator>();
        // At 0.1 seconds into "Drop" the animator calls EnableDrownCollider, and "Raise" calls
        // DisableDrownCollider at the same time.
        EngineHost.AddAnimationEvent(animator, "Drop", 0.1f, "EnableDrownCollider");
        EngineHost.AddAnimationEvent(animator, "Raise", 0.1f, "DisableDrownCollider");
        GameObject water = Child(go, "Water", typeof(PolygonCollider2D));
        PolygonCollider2D polygon = water.GetComponent<PolygonCollider2D>();
        polygon.isTrigger = true;
        // A rectangle centred on the bridge: with halfSize (2, 1) the corners are (-2, -1), (2,
        // -1), (2, 1) and (-2, 1), which makes it 4 by 2.
        polygon.points = new[] { -halfSize, new Vector2(halfSize.x, -halfSize.y), halfSize, new Vector2(-halfSize.x, halfSize.y) };
        DrownCollider drown = water.AddComponent<DrownCollider>();
        // Two splash children are the drown effects.
        drown.drownEffects = new[] { Child(go, "Splash 1"), Child(go, "Splash 2") };
        Bridge bridge = go.AddComponent<Bridge>();
        bridge.drownCollider = drown;
        bridge.countDown = CountDown(go, "Countdown");
        return bridge;
    }

    // Tower round 3: a button to punch starts the intro, then the traps run one after another against the round timer.
    public static void BuildTrapGauntlet(GameObject extras)
    {
        GameObject introGo = Child(extras, "Intro");
        GameObject animated = Child(introGo, "Intro Animation", typeof(Animator), typeof(TowerRound3IntroAnimator));
        // At one second into "level_3_traps_intro" the animator calls IntroCompleted.
        EngineHost.AddAnimationEvent(animated.GetComponent<Animator>(), "level_3_traps_intro", 1f, "IntroCompleted");
        TowerRound3Intro intro = introGo.AddComponent<TowerRound3Intro>();
        intro.animatorIntro = animated.GetComponent<TowerRound3IntroAnimator>();
        intro.leftPoint = Child(introGo, "Left Point", typeof(BoxCollider2D), typeof(TowerRound3IntroButton)).GetComponent<TowerRound3IntroButton>();
        // The left point is placed at x = 1 and the right point at x = -1.
        intro.leftPoint.transform.position = new Vector3(1f, 0f, 0f);
        intro.rightPoint = Child(introGo, "Right Point", typeof(BoxCollider2D), typeof(TowerRound3IntroButton)).GetComponent<TowerRound3IntroButton>();
        intro.rightPoint.transform.position = new Vector3(-1f, 0f, 0f);
        intro.button = Child(introGo, "Button");

        TrapsManager traps = Child(extras, "Traps", typeof(TrapsManager)).GetComponent<TrapsManager>();
        // Two saw managers, run by the traps manager in the order given.
        traps.trapManagers = new BaseTrapClass[] { Saws(traps.gameObject, "Saws 1"), Saws(traps.gameObject, "Saws 2") };
        TowerRound3Timer timer = Child(extras, "Timer", typeof(TextMesh), typeof(TowerRound3Timer)).GetComponent<TowerRound3Timer>();
        timer.roundTimerText = timer.GetComponent<TextMesh>();

        TowerRound3 round = extras.AddComponent<TowerRound3>();
        round.intro = intro;
        round.trapsManager = traps;
        round.timer = timer;
    }

    static SawTrapManager Saws(GameObject parent, string name)
    {
        SawTrapManager saws = Child(parent, name, typeof(SawTrapManager)).GetComponent<SawTrapManager>();
        // Empty arrays give the manager no saws and no wave data.
        saws._sawTraps = new SawTrap[0];
        saws._sawTrapWaveData = new SawTrapManager.SawTrapWaveData[0];
        return saws;
    }

    // The Professor in the other Lab rounds: every few seconds he drives across the screen in the player's lane.
    public static ProffesorProbeRounds BuildProfessorRuns(GameObject extras)
    {
        GameObject go = Child(extras, "Professor Probe Runs");
        // Starts at x = 40 on the right.
        go.transform.position = new Vector3(40f, 0f, 0f);
        CattleGuardRounds guard = Child(go, "Cattle Guard", typeof(BoxCollider2D), typeof(CattleGuardRounds)).GetComponent<CattleGuardRounds>();
        guard.GetComponent<BoxCollider2D>().isTrigger = true;
        // Its cattle guard is a trigger that counts as a trap and deals 25 CHARGE_ATTACK damage.
        guard._ownerId = CanDamageID.ID.Trap;
        guard._damageType = DamageType.CHARGE_ATTACK;
        guard.damage = 25f;
        ProffesorProbeRounds runs = go.AddComponent<ProffesorProbeRounds>();
        runs.cattleGuard = guard;
        runs.warning = Warning(go, go.transform);
        // A run every 4 seconds, with a warning 2 seconds long and a speed of 20.
        runs.timeBetweenRuns = 4f;
        runs.warningTime = 2f;
        runs.speed = 20f;
        return runs;
    }

    // The re-entry warning: a countdown that slides to the side of the screen the Professor comes back from.
    public static UIProffesorProbeWarning Warning(GameObject parent, Transform probe)
    {
        GameObject go = Child(parent, "Warning");
        // The countdown is a child named "Sign" under the "Warning" object.
        WarningCountDown countDown = CountDown(go, "Sign");
        UIProffesorProbeWarning warning = go.AddComponent<UIProffesorProbeWarning>();
        warning.warning = countDown;
        // The warning gets the probe's transform so that it can follow the probe.
        warning.probe = probe;
        return warning;
    }

    // Built inside an inactive parent: it wakes up with its fields set.
    public static WarningCountDown CountDown(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, typeof(Animator), typeof(Canvas));
        WarningCountDown countDown = go.AddComponent<WarningCountDown>();
        countDown.animator = go.GetComponent<Animator>();
        countDown.canvas = go.GetComponent<Canvas>();
        // The counter is a Text child of the countdown's object.
        countDown.counterText = Child(go, "Counter", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        return countDown;
    }

    static ProffesorProbeBarrel BuildBarrel()
    {
        GameObject go = EngineHost.CreatePrefab("Probe Barrel");
        GameObject falling = Child(go, "Falling Barrel", typeof(Animator), typeof(FallingBarrel));
        falling.GetComponent<FallingBarrel>()._ownerId = CanDamageID.ID.Trap;
        // The floor trap starts inactive, next to the falling barrel, and both count as traps.
        GameObject trap = Child(go, "Floor Trap", typeof(BoxCollider2D));
        trap.SetActive(false);
        trap.AddComponent<FloorTrap>()._ownerId = CanDamageID.ID.Trap;
        ProffesorProbeBarrel barrel = go.AddComponent<ProffesorProbeBarrel>();
        barrel.fallingBarrel = falling.GetComponent<FallingBarrel>();
        barrel.floorTrap = trap.GetComponent<FloorTrap>();
        return barrel;
    }

    // A child is parented before its components are added, so that it wakes up with its parent.
    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local position at zero, so the child starts exactly
        // at its parent's position.
        go.transform.SetParent(parent.transform, false);
        foreach (Type type in components)
        {
            // Components are added in the order given.
            go.AddComponent(type);
        }
        return go;
    }
}
