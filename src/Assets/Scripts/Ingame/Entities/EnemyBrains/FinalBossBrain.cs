/*
 * Brain of the final boss: it builds a state machine from serialized state objects, tracks life
 * against a health bar and reacts to hits by phase. Init must run first, because it caches the
 * collider, stores the starting life used for phase checks, wires each state to its successor by
 * name and enters FinalBossInit. Hits arrive through OnHit, either directly or forwarded from
 * FinalBossDamagePoint. Overrides of BossBase hooks start, pause, complete or stop the fight.
 */
using UnityEngine;

public class FinalBossBrain : BossBase, IBossCanBeDamaged, IDamageable
{
    public float life;
    public Transform attackPivot;
    public FinalBossInit initState;
    public FinalBossIdle idle;
    public FinalBossMovement movement;
    public FinalBossDamage damageState;
    public FinalBossSpit spit;
    public FinalBossGoToCenter goToCenter;
    public FinalBossGoUp goUp;
    public FinalBossAttackDecision attackDecision;
    public FinalBossLeftSmash leftSmash;
    public FinalBossRightSmash rightSmash;
    public FinalBossDoubleSmash doubleSmash;
    public FinalBossSpecialAttack specialAttack;
    public FinalBossDead dead;
    private float initialHealth;
    private Collider2D polygonCollider;

    /// <summary>
    /// Returns the PolygonCollider2D cached by Init; it is null until Init runs.
    /// </summary>
    public Collider2D CircleCollider
    {
        get { return polygonCollider; }
    }

    public float LifeValue
    {
        get
        {
            return life;
        }
        set
        {
            life = value;
        }
    }

    public bool CanBeDamaged { get; set; }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);
        polygonCollider = GetComponent<PolygonCollider2D>();
        SpawnHealthBar();
        // Stored before any hit, so ChangePhaseCheck compares current life against the full
        // starting value.
        initialHealth = life;
        CreateStateMachine();
        BossName = "Triangle Head";
        bosshealthBar.SetBossName(BossName, life);
    }

    /// <summary>
    /// Damage is subtracted without a lower bound, so life can go negative. The health bar and the
    /// phase check see that value before the death check below runs.
    /// </summary>
    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        this.life -= DamageValue;
        bosshealthBar.UpdateHealth(life);
        ChangePhaseCheck(life, initialHealth);
        
        // In phase 1 or 3 every hit enters FinalBossDamage. In other phases a hit changes state
        // only through DownPhase.
        if (CurrentPhase == BossPhases.PHASE_1 || CurrentPhase == BossPhases.PHASE_3)
        {
            stateMachine.SetState<FinalBossDamage>();            
        }
        else
        {
            DownPhase();
        }
        // Checked after the phase reaction, so on a killing hit FinalBossDead replaces whatever
        // state was set above. Both smash damage points leave the swarm's active list first.
        if (life <= 0f)
        {
            BossDied(this);
            bosshealthBar.Activate(false);
            leftSmash.damagePoint.DeActivate();
            rightSmash.damagePoint.DeActivate();
            stateMachine.SetState<FinalBossDead>();
        }
    }

    public void Activate()
    {
        isActive = true;
    }

    public void Deactivate()
    {
        isActive = false;
        HealthBar.Activate(false);
    }

    protected override void GameStarted()
    {
        base.GameStarted();
        stateMachine.SetState<FinalBossMovement>();
    }
    protected override void PreComplete()
    {
        isActive = true;
    }
    /// <summary>
    /// Forwards the pause to the listed state objects so that states timed with Time.time, such as
    /// FinalBossDamage, can shift their start time on resume.
    /// </summary>
    protected override void GameIsPaused(bool paused, bool playerIsPaused)
    {
        base.GameIsPaused(paused, playerIsPaused);
        movement.Pause(paused);
        initState.Pause(paused);
        idle.Pause(paused);
        spit.Pause(paused);
        goToCenter.Pause(paused);
        attackDecision.Pause(paused);
        leftSmash.Pause(paused);
        rightSmash.Pause(paused);
        damageState.Pause(paused);
        doubleSmash.Pause(paused);
        rightSmash.Pause(paused);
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
    /// Acts only when ChangedPhase differs from CurrentPhase and is phase 1 or 3; the boss then
    /// enters FinalBossGoUp. Otherwise the current state stays as it is.
    /// </summary>
    private void DownPhase()
    {
        if (CurrentPhase != ChangedPhase)
        {
            if (ChangedPhase==BossPhases.PHASE_1|| ChangedPhase == BossPhases.PHASE_3)
            {
                stateMachine.SetState<FinalBossGoUp>();
            }
        }
    }

    /// <summary>
    /// Each state gets its successors as strings that equal the type names registered below. For
    /// example, movement leads to FinalBossSpit and spit leads back to FinalBossMovement;
    /// attackDecision gets four targets and damageState two. Registration follows all the Init
    /// calls, and the machine starts in FinalBossInit.
    /// </summary>
    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();
        initState.Init(stateMachine, this, "FinalBossIdle");
        idle.Init(stateMachine, this, "FinalBossMovement");
        spit.Init(stateMachine, this, "FinalBossMovement");
        movement.Init(stateMachine, this, "FinalBossSpit");
        goToCenter.Init(stateMachine, this, "FinalBossAttackDecision");
        attackDecision.Init(stateMachine, this, "FinalBossLeftSmash", "FinalBossRightSmash", "FinalBossDoubleSmash", "FinalBossSpecialAttack");
        leftSmash.Init(stateMachine, this, "FinalBossAttackDecision");
        rightSmash.Init(stateMachine, this, "FinalBossAttackDecision");
        doubleSmash.Init(stateMachine, this, "FinalBossAttackDecision");
        specialAttack.Init(stateMachine, this, "FinalBossAttackDecision");
        damageState.Init(stateMachine, this, "FinalBossMovement", "FinalBossGoToCenter");
        goUp.Init(stateMachine, this, "FinalBossMovement");
        dead.Init(stateMachine, this, "FinalBossIdle");
        stateMachine.AddState<FinalBossIdle>(idle);
        stateMachine.AddState<FinalBossDamage>(damageState);
        stateMachine.AddState<FinalBossMovement>(movement);
        stateMachine.AddState<FinalBossDead>(dead);
        stateMachine.AddState<FinalBossSpit>(spit);
        stateMachine.AddState<FinalBossInit>(initState);
        stateMachine.AddState<FinalBossAttackDecision>(attackDecision);
        stateMachine.AddState<FinalBossGoToCenter>(goToCenter);
        stateMachine.AddState<FinalBossGoUp>(goUp);
        stateMachine.AddState<FinalBossLeftSmash>(leftSmash);
        stateMachine.AddState<FinalBossRightSmash>(rightSmash);
        stateMachine.AddState<FinalBossDoubleSmash>(doubleSmash);
        stateMachine.AddState<FinalBossSpecialAttack>(specialAttack);
        stateMachine.SetState<FinalBossInit>();

    }

    /// <summary>
    /// Editor gizmo: two magenta horizontal lines, each 100 units long and centred on attackPivot,
    /// spaced leftSmash.yDistance apart. For example, yDistance 4 draws them at pivot y - 2 and y +
    /// 2.
    /// </summary>
    void OnDrawGizmos()
    {
        if (this.AnimatorBase != null)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(new Vector3(attackPivot.position.x - 50, attackPivot.position.y - leftSmash.yDistance * .5f, attackPivot.position.z), new Vector3(attackPivot.position.x + 50, attackPivot.position.y - leftSmash.yDistance * .5f, attackPivot.position.z));
            Gizmos.DrawLine(new Vector3(attackPivot.position.x - 50, attackPivot.position.y + leftSmash.yDistance * .5f, attackPivot.position.z), new Vector3(attackPivot.position.x + 50, attackPivot.position.y + leftSmash.yDistance * .5f, attackPivot.position.z));
        }
    }

}
