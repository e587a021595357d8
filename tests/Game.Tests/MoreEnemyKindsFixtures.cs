/*
 * Builds eight more enemy kinds from the game's components, and every Register method follows the
 * same order: a body from EnemyKindsFixtures.Body, animation events on its rig that call
 * AnimationTrigger with an AnimationEvents tag at a set clip time, the child objects that deal
 * damage, then the brain component with its life and a new instance for each state field. The
 * brain is handed to EnemyKindsFixtures.Register, whose result is returned. Every damaging part
 * gets _ownerId Enemy. The methods share no state of their own; the droid and the footballer both
 * call EnemyFixtures.AddChargeWarning first, and the droid's three colliders come from the Bumper
 * helper.
 */
using UnityEngine;

// More swarm enemy kinds, built from the game's classes as their prefabs at "Prefabs/Enemies/<name>" (register them
// after GameplayScene.Load), for MoreEnemyKindsTests.
public static class MoreEnemyKindsFixtures
{
    // The Evil Doctor: teleports in (its "Entrance" clip starts it), and once at low health teleports across the screen.
    public static EvilDoctorBrain RegisterDoctor()
    {
        GameObject go = EnemyKindsFixtures.Body("Evil Doctor");
        go.AddComponent<CircleCollider2D>();
        // The START tag sits 0.5 s into "Entrance", so a test has to run the engine past that
        // point of the clip before the doctor can act on it.
        EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), "Entrance", 0.5f, "AnimationTrigger", AnimationEvents.START);
        EvilDoctorBrain doctor = go.AddComponent<EvilDoctorBrain>();
        doctor.life = 40f;
        // lowHealth is an int beside a float life; with life 40, a value of 20 is half of the
        // starting life.
        doctor.lowHealth = 20;
        // The only item the teleport hides is a SpriteRenderer added to the body itself, so a test
        // can read its enabled flag to follow the teleport.
        doctor.TeleportState = new EvilDoctorTeleport { itemsToDisable = new[] { go.AddComponent<SpriteRenderer>() } };
        doctor.SwarmState = new MeleeSwarmState();
        doctor.GoToRangeAttack = new EnemyGoToRangeAttackPosition();
        doctor.RangeAttackState = new EnemyRangeAttackState();
        doctor.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        // Marking the melee state as enemy-owned keeps its hits attributed to an enemy rather than
        // to the player.
        doctor.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        doctor.IdleState = new EnemyIdleState();
        doctor.DeadState = new EnemyDeadState();
        doctor.DamageState = new EnemyDamageState();
        doctor.decision = new DecisionState();
        doctor.fallState = new FallState();
        doctor.teleportInto = new TeleportIntro();
        return EnemyKindsFixtures.Register(doctor);
    }

    // The Master Chef: its "Grenade" clip's attack frame throws one of its pool's grenades at the player; a thrown
    // grenade's clip blows it up a second later.
    public static MasterChefBrain RegisterMasterChef()
    {
        // The grenade prefab starts inactive so nothing plays on the template itself; the pool's
        // copies are the ones that count down.
        GameObject grenadeGo = EngineHost.CreatePrefab("Chef Grenade", typeof(Animator));
        grenadeGo.SetActive(false);
        // Explode fires 1 s into "Countdown" and DisableGameObject 0.2 s later, at 1.2 s, so the
        // blast happens before the grenade hides itself.
        EngineHost.AddAnimationEvent(grenadeGo.GetComponent<Animator>(), "Countdown", 1f, "Explode");
        EngineHost.AddAnimationEvent(grenadeGo.GetComponent<Animator>(), "Countdown", 1.2f, "DisableGameObject");
        // With "Countdown" as the entry state, the countdown runs from the moment a grenade's
        // animator starts, with no trigger needed.
        EngineHost.SetEntryState(grenadeGo.GetComponent<Animator>(), "Countdown");
        EnemyFixtures.Child(grenadeGo, "Counter");
        MasterChefGrenade grenade = grenadeGo.AddComponent<MasterChefGrenade>();
        // Find looks the child up by name, so the string here must match the "Counter" child
        // created just above.
        grenade.counter = grenadeGo.transform.Find("Counter");
        grenade.radius = 2f;
        grenade._ownerId = CanDamageID.ID.Enemy;
        grenade._damageType = DamageType.EXPLOSION;

        GameObject go = EnemyKindsFixtures.Body("Master Chef");
        // Both the grenade throw and the range attack carry their ATTACK tag at 0.3 s into their
        // clips.
        EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), "Grenade", 0.3f, "AnimationTrigger", AnimationEvents.ATTACK);
        EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), "Range Attack", 0.3f, "AnimationTrigger", AnimationEvents.ATTACK);
        MasterChefGrenadePool pool = EnemyFixtures.Child(go, "Grenades").AddComponent<MasterChefGrenadePool>();
        // The pool holds the inactive grenade template built above.
        pool.grenadePrefab = grenade;
        // The shot reaches 10 ahead of him, turning with his rig.
        GameObject shot = EnemyFixtures.Child(EnemyKindsFixtures.Rig(go).gameObject, "Shot");
        BoxCollider2D shotBox = shot.AddComponent<BoxCollider2D>();
        shotBox.isTrigger = true;
        // An offset of 5, half the 10-unit width, puts the near edge of the box on the Shot's
        // origin and the far edge 10 units out; the box is 1 unit tall.
        shotBox.size = new Vector2(10f, 1f);
        shotBox.offset = new Vector2(5f, 0f);
        MasterChefShootCollider shoot = shot.AddComponent<MasterChefShootCollider>();
        shoot._ownerId = CanDamageID.ID.Enemy;
        MasterChefBrain chef = go.AddComponent<MasterChefBrain>();
        chef.life = 40f;
        // The throw starts at the same Shot transform as the range attack, so both follow the rig.
        chef.ThrowGrenadeState = new MasterChefThrowGrenadeState { grenadesPool = pool, shootPoint = shot.transform };
        chef.SwarmState = new MeleeSwarmState();
        chef.MasterChefRangeAttackState = new MasterChefRangeAttack { shoot = shoot };
        chef.GoToRangeAttack = new EnemyGoToRangeAttackPosition();
        chef.decision = new DecisionState();
        chef.fallState = new FallState();
        chef.IdleState = new EnemyIdleState();
        chef.DamageState = new EnemyDamageState();
        chef.DeadState = new EnemyDeadState();
        return EnemyKindsFixtures.Register(chef);
    }

    // The Security Droid: walks at the player shielded, its bumper (a trigger) hurting him, until it malfunctions.
    public static SecuirtyDroidBrain RegisterDroid()
    {
        // The charge warning is added before the body is built; the droid's charging state uses
        // it.
        EnemyFixtures.AddChargeWarning();
        GameObject go = EnemyKindsFixtures.Body("Security Droid");
        SecuirtyDroidBrain droid = go.AddComponent<SecuirtyDroidBrain>();
        droid.life = 30f;
        droid.DeadState = new EnemyDeadState();
        droid.DamageState = new EnemyDamageState();
        droid.fallState = new FallState();
        droid.entryState = new JumpEntryState();
        droid.decision = new DecisionState();
        droid.idleState = new EnemyIdleState();
        // Each Bumper call builds a separate child, so the walk's collider and the two hover
        // colliders are three distinct triggers on the body.
        droid.droidWalk = new SecurityDroidWalk { blockCollider = Bumper(go, "Bumper"), duration = 5f, malfunctionPercentage = 100f };
        droid.malfunctionState = new SecurityDroidMalfunction();
        // A chargingTime of 1 means one second of warning at Dt = 1/30, about 30 steps.
        droid.chargingState = new EnemyChargingState { chargingTime = 1f };
        droid.hoverState = new SecurityDroidHoverState { leftBlockCollider = Bumper(go, "Left"), rightBlockCollider = Bumper(go, "Right") };
        return EnemyKindsFixtures.Register(droid);
    }

    // The Camera Bot: hovers over the player, drops its camera on him (a trigger) and stays stuck, open to hits.
    public static CameraBotBrain RegisterCameraBot()
    {
        GameObject go = EnemyKindsFixtures.Body("Camera Bot");
        GameObject camera = EnemyFixtures.Child(go, "Camera");
        // The camera starts 6 units above the bot's origin, so it has room to drop onto the
        // player.
        camera.transform.localPosition = new Vector3(0f, 6f, 0f);
        camera.AddComponent<BoxCollider2D>().isTrigger = true;
        CameraBotDamage damage = camera.AddComponent<CameraBotDamage>();
        damage._ownerId = CanDamageID.ID.Enemy;
        damage._damageType = DamageType.NORMAL;
        CameraBotBrain bot = go.AddComponent<CameraBotBrain>();
        bot.life = 20f;
        bot.damageCollider = damage;
        // The throwable target is its own child, separate from the camera's trigger, so hits from
        // thrown objects land on it apart from the camera.
        bot.throwableDamager = EnemyFixtures.Child(go, "Throwable Target").AddComponent<CameraBotThrowableDamage>();
        bot.DeadState = new EnemyDeadState();
        bot.DamageState = new EnemyDamageState();
        bot.idleState = new EnemyIdleState();
        // The hover waits 1 s before dropping, and the bot then stays open to hits for 2 s in the
        // vulnerable state.
        bot.hoverState = new CameraBotMovement { delay = 1f };
        bot.dropState = new CameraBotDrop { dropPoint = EnemyFixtures.Child(go, "Drop Point").transform, dropObject = camera.transform };
        bot.vunerableState = new CameraBotVunerable { duration = 2f };
        bot.jumpUpState = new CameraBotPop();
        // Unlike most kinds here, the bot uses CameraBotFallState instead of the shared FallState.
        bot.fallState = new CameraBotFallState();
        return EnemyKindsFixtures.Register(bot);
    }

    // The Illuminati Assassin: its "Range Attack" clip's attack frame throws one of its pool's knives along its lane.
    public static AssasinBrain RegisterAssassin()
    {
        GameObject go = EnemyKindsFixtures.Body("Illuminati Assassin");
        EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), "Range Attack", 0.3f, "AnimationTrigger", AnimationEvents.ATTACK);
        GameObject knives = EnemyFixtures.Child(go, "Knives");
        // Two knives are made, inactive, as children of the same "Knives" object that later
        // receives the EnemyThrowablePool.
        for (int i = 0; i < 2; i++)
        {
            GameObject knife = EnemyFixtures.Child(knives, "Knife");
            knife.SetActive(false);
            knife.AddComponent<ThrowingWeapon>()._ownerId = CanDamageID.ID.Enemy;
        }
        AssasinBrain assassin = go.AddComponent<AssasinBrain>();
        assassin.life = 20f;
        assassin.FallState = new FallState();
        assassin.SwarmState = new MeleeSwarmState();
        // Each knife hit deals 8 damage; the throw starts at a separate "Hand" child.
        assassin.RangeAttackState = new EnemyRangeAttackState { projectilePool = knives.AddComponent<EnemyThrowablePool>(), shootPoint = EnemyFixtures.Child(go, "Hand").transform, damage = 8 };
        assassin.GoToRangeAttack = new EnemyGoToRangeAttackPosition();
        assassin.DeadState = new EnemyDeadState();
        assassin.IdleState = new EnemyIdleState();
        assassin.DamageState = new EnemyDamageState();
        assassin.decision = new DecisionState();
        return EnemyKindsFixtures.Register(assassin);
    }

    // The Elite Assassin: jumps in with a random weapon of the store in his hand and strikes with it up close.
    public static EliteAssasinBrain RegisterEliteAssassin()
    {
        GameObject go = EnemyKindsFixtures.Body("Elite Assassin");
        // The three attack clips all carry their ATTACK tag at 0.3 s.
        foreach (string clip in new[] { "Small Attack", "Medium Attack", "Large Attack" })
        {
            EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), clip, 0.3f, "AnimationTrigger", AnimationEvents.ATTACK);
        }
        EliteAssasinBrain elite = go.AddComponent<EliteAssasinBrain>();
        elite.life = 30f;
        elite.SwarmState = new MeleeSwarmState();
        elite.GoToMeleeAttack = new EliteAssasinGoToAttack();
        // The left hand is a child built with a SpriteRenderer, which the attack state uses as its
        // weapon slot.
        elite.MeleeState = new EliteAssasinAttack { leftHandSlot = EnemyFixtures.Child(go, "Left Hand", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() };
        elite.IdleState = new EnemyIdleState();
        elite.DeadState = new EnemyDeadState();
        elite.DamageState = new EnemyDamageState();
        elite.decision = new DecisionState();
        elite.fallState = new FallState();
        elite.entryState = new JumpEntryState();
        return EnemyKindsFixtures.Register(elite);
    }

    // The Security Guard: rides his segway across the screen and back, its front (a trigger) running the player over.
    public static SecurityGuardBrain RegisterSecurityGuard()
    {
        GameObject go = EnemyKindsFixtures.Body("Security Guard");
        GameObject front = EnemyFixtures.Child(go, "Segway");
        // The segway front starts inactive, so its trigger cannot hit anything until the ride
        // enables it.
        front.SetActive(false);
        front.AddComponent<BoxCollider2D>().isTrigger = true;
        ChargeAttack attack = front.AddComponent<ChargeAttack>();
        attack._ownerId = CanDamageID.ID.Enemy;
        attack._damageType = DamageType.CHARGE_ATTACK;
        SecurityGuardBrain guard = go.AddComponent<SecurityGuardBrain>();
        guard.life = 30f;
        // The ride's passingTime is 0.3 s and the stop that follows lasts 1 s.
        guard.RideState = new SecurityGuardRide { attack = attack, passingTime = 0.3f };
        guard.StopState = new SecurityGuardStop { stopTime = 1f };
        guard.IdleState = new EnemyIdleState();
        guard.DamageState = new EnemyDamageState();
        guard.DeadState = new EnemyDeadState();
        guard.fallState = new FallState();
        return EnemyKindsFixtures.Register(guard);
    }

    // The Footballer: after his charge warning the "Charge" clip's attack frame kicks a ball bouncing across the floor.
    public static FootBallerBrain RegisterFootballer()
    {
        EnemyFixtures.AddChargeWarning();
        GameObject go = EnemyKindsFixtures.Body("FootBaller");
        // The ATTACK tag sits 0.2 s into "Charge".
        EngineHost.AddAnimationEvent(EnemyKindsFixtures.Rig(go), "Charge", 0.2f, "AnimationTrigger", AnimationEvents.ATTACK);
        // The ball is nested under a "Balls" child, whose object gets the pool added below.
        GameObject ballGo = EnemyFixtures.Child(EnemyFixtures.Child(go, "Balls"), "Ball");
        ballGo.SetActive(false);
        ballGo.AddComponent<BoxCollider2D>().isTrigger = true;
        FootBallerBall ball = ballGo.AddComponent<FootBallerBall>();
        ball._ownerId = CanDamageID.ID.Enemy;
        ball._damageType = DamageType.NORMAL;
        ball.ballSprite = EnemyFixtures.Child(ballGo, "Sprite").transform;
        FootBallerBallPool pool = ballGo.transform.parent.gameObject.AddComponent<FootBallerBallPool>();
        // The pool holds exactly one ball, the one built above.
        pool.balls = new[] { ball };
        FootBallerBrain footballer = go.AddComponent<FootBallerBrain>();
        footballer.life = 30f;
        footballer.SwarmState = new MeleeSwarmState();
        footballer.ChargingState = new EnemyChargingState { chargingTime = 1f };
        footballer.GoToMeleeAttack = new EnemyGoToMeleeAttackPosition();
        footballer.MeleeState = new EnemyMeleeAttackState { _ownerId = CanDamageID.ID.Enemy };
        footballer.IdleState = new EnemyIdleState();
        footballer.DeadState = new EnemyDeadState();
        footballer.DamageState = new EnemyDamageState();
        footballer.decision = new DecisionState();
        footballer.chargeAttack = new FootBallerChargeAttack { ballPool = pool };
        footballer.fallState = new FallState();
        return EnemyKindsFixtures.Register(footballer);
    }

    /// <summary>
    /// Builds one trigger child under the parent with an enemy-owned SecurityDroidCollider of
    /// NORMAL damage and a 1 s delay; the droid calls it three times.
    /// </summary>
    static SecurityDroidCollider Bumper(GameObject parent, string name)
    {
        GameObject go = EnemyFixtures.Child(parent, name);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        SecurityDroidCollider bumper = go.AddComponent<SecurityDroidCollider>();
        bumper._ownerId = CanDamageID.ID.Enemy;
        bumper._damageType = DamageType.NORMAL;
        bumper.delay = 1f;
        return bumper;
    }
}
