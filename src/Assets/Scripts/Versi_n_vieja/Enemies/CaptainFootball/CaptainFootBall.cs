/*
 * Drives the football boss. Init wires up the health bar, the two damage points, the footballer
 * spawner and a four-state machine that starts in the roll state. The animator stays off until
 * ActivateFootBaller runs GameStarted, which turns it on and spawns the first footballers. The
 * boss has no hit handling of its own: the two damage points subtract from the shared life field,
 * then call ChangePhaseCheck and PhaseChange here. PhaseChange forces a roll on phases 1 and 3 and
 * a bounce on phases 2 and 4. Deactivate tears everything down once life reaches zero.
 */
using DG.Tweening;
using UnityEngine;

public class CaptainFootball : BossBase
{
    /// <summary>
    /// Current health, written directly by both damage points; its value at Init becomes
    /// InitialHealth, the reference for phase checks.
    /// </summary>
    public float life;
    public WarningCountDown warningCountDown;

    public CaptainFootBallDamageCollider attack;
    public FootBallerSpawner footBallerSpawner;

    public CaptainFootBallIdle idleState;
    public CaptainFootBallBounce bounceState;
    public CaptainFootBallRoll rollState;
    public CaptainCosplayDead deadState;

    public CaptainFootballDamagePoint leftDamagePoint;
    public CaptainFootballDamagePoint rightDamagePoint;

    [HideInInspector]
    private float initialHealth;
    [HideInInspector]
    private Collider2D circleCollider;
    #region Get
    /// <summary>
    /// Exposes the PolygonCollider2D fetched in Init; the bounce state turns it off for the whole
    /// bounce and back on when leaving.
    /// </summary>
    public Collider2D CircleCollider
    {
        get
        {
            return circleCollider;
        }
    }

    public float InitialHealth
    {
        get
        {
            return initialHealth;
        }
    }
    #endregion
    #region BossBase Functions
    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        circleCollider = GetComponent<PolygonCollider2D>();

        // The health bar must exist before SetBossName is called on it below.
        SpawnHealthBar();

        initialHealth = life;

        leftDamagePoint.Init(this);
        rightDamagePoint.Init(this);

        CreateStateMachine();

        BossName = "Capt.Football";
        bosshealthBar.SetBossName(BossName, this.life);

        footBallerSpawner.Init(gameplayManager);

        // Animator stays off until GameStarted turns it on.
        animator.Animator.enabled = false;
    }

    /// <summary>
    /// Runs after every damage point hit. Nothing changes while currentPhase equals phaseChanged;
    /// otherwise the new phase picks the attack and interrupts whatever state is running.
    /// </summary>
    public void PhaseChange()
    {
        if (this.currentPhase != this.phaseChanged)
        {
            if (this.phaseChanged == BossPhases.PHASE_1 || this.phaseChanged == BossPhases.PHASE_3)
            {
                stateMachine.ChangeState<CaptainFootBallRoll>();
            }
        }

        if (this.currentPhase != this.phaseChanged)
        {
            if (this.phaseChanged == BossPhases.PHASE_2 || this.phaseChanged == BossPhases.PHASE_4)
            {
                stateMachine.ChangeState<CaptainFootBallBounce>();
            }
        }
    }

    public void ActivateFootBaller()
    {
        GameStarted();
    }

    public void Deactivate()
    {
        isActive = false;
        leftDamagePoint.RemoveDamagePoints();
        rightDamagePoint.RemoveDamagePoints();
        StateMachine.SetState<CaptainFootBallIdle>();
        // The spawner is deactivated before KillALL, so any E_EnemyDied raised by those kills
        // finds it inactive and spawns no replacement wave.
        footBallerSpawner.Deactivate();
        warningCountDown.DeactivateAnim();
        HealthBar.Activate(false);
        footBallerSpawner.KillALL();
    }
    #endregion
    #region Statemachine States
    protected override void GameStarted()
    {
        base.GameStarted();

        animator.Animator.enabled = true;

        isActive = true;
        // The first wave spawns on activation; later waves come from the spawner's own death
        // counting.
        footBallerSpawner.SpawnEnemy();
    }

    protected override void PreComplete()
    {
        isActive = true;
        // Switches to the shared dead state; isActive is set true so the boss keeps counting as
        // active while the death walk plays.
        StateMachine.SetState<CaptainCosplayDead>();
    }

    protected override void GameIsPaused(bool paused, bool playerIsPaused)
    {
        base.GameIsPaused(paused, playerIsPaused);
        // Forwards the pause flag to the warning countdown as well.
        warningCountDown.Pause(paused);
    }

    protected override void GameCompleted()
    {
        isActive = false;
    }

    protected override void GameLost()
    {
        isActive = false;
        animator.PauseAnimation(true);
    }
    /// <summary>
    /// Each state gets its follow-up state by name; the strings match the class names, the same
    /// form typeof(T).Name gives. Idle leads to Roll or Bounce depending on phase, and Roll and
    /// Bounce both return to Idle.
    /// </summary>
    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        idleState.Init(stateMachine, this, "CaptainFootBallRoll", "CaptainFootBallBounce");
        bounceState.Init(stateMachine, this, "CaptainFootBallIdle");
        rollState.Init(stateMachine, this, "CaptainFootBallIdle");
        deadState.Init(stateMachine, this, "CaptainFootBallIdle");

        stateMachine.AddState<CaptainFootBallIdle>(idleState);
        stateMachine.AddState<CaptainFootBallBounce>(bounceState);
        stateMachine.AddState<CaptainFootBallRoll>(rollState);
        stateMachine.AddState<CaptainCosplayDead>(deadState);
        // The boss begins in Roll, so its first action after activation is a roll, not an idle
        // wait.
        stateMachine.SetState<CaptainFootBallRoll>();
    }
    #endregion
}
