/*
 * Boss controller for the wizard. It builds a six-state machine, takes damage only from the player
 * while CanBeDamaged is set, and moves between fire and frost states as its health crosses phase
 * thresholds. Init sets up the health bar, records starting health for the phase checks, and wires
 * up the firenado and the creeper spawner. Game start puts it in fire idle, and a lit comic book
 * makes it damageable and switches it to turning the fire off. Each hit lowers life, refreshes the
 * bar and checks phases; at zero or below it plays death, kills the creepers and reports the
 * death.
 */
using UnityEngine;
using System.Linq;

public class CaptainWizard : BossBase, IBossCanBeDamaged, IDamageable
{
    public float life;

    public CreeperSpawner spawner;
    public WarningCountDown warning;
    public Firenado firenado;

    public WizardInitState initState;
	public WizardFireIdle FireIdle;
    public CaptainCosplayDead deadState;
	public WizardTurnFireOff turnFireOffState;
	public WizardFrost inverableState;
	public Vunerable vulnerableState;
	
	private float initialHealth;
	
	
    public float LifeValue
    {
        get { return life; }
        set { life = value; }
    }

    public bool CanBeDamaged { get; set; }

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        SpawnHealthBar();
        // Starting life is saved before any damage and is the base that the phase check compares
        // against.
        initialHealth = life;
        CreateStateMachine();
		
		BossName = "Capt.Wizard";		
        bosshealthBar.SetBossName(BossName,life);
		
		
		firenado.Init(gameplayManager);
		
		// The guard keeps the boss from being added twice to the active entity list.
		if(!gameplayManager.SwarmManager.ActiveEntities.Contains(this))
            gameplayManager.SwarmManager.ActiveEntities.Add(this);
		
		spawner.Init(this, gameplayManager);
		
    }

	
	public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
    {
        if (ID == CanDamageID.ID.PLAYER && CanBeDamaged)
        {
            // If the target list names this boss, all enemies or bosses, the damage is scaled by
            // the modifier. A null list or no match deals the raw value.
            if (ModifierTarget != null && (ModifierTarget.Contains(characterID) || ModifierTarget.Contains(CharacterID.ALL_ENEMIES) || ModifierTarget.Contains(CharacterID.BOSSES)))
            {
                float dmg = AIHelper.IncreaseDamage(DamageValue, DamageModifier);
                Damage(dmg, DamageType);
            }
            else
            {
                Damage(DamageValue, DamageType);
            }
           
        }
    }
	
	 public void ComicOnFire()
    {
        // Opens the damage window before entering the state that turns the fire off.
        CanBeDamaged = true;	
		stateMachine.ChangeState<WizardTurnFireOff>();
        
    }
	
    protected override void GameStarted()
    {
        isActive = true;
        animator.PauseAnimation(false);
		stateMachine.ChangeState<WizardFireIdle>();
    }

    protected override void GameIsPaused(bool paused, bool playerIsPaused)
    {
        base.GameIsPaused(paused, playerIsPaused);
		        warning.Pause(paused);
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

    protected override void RessurectPlayer()
    {
        base.RessurectPlayer();
    }
	
	 private void Damage(float value, DamageType damageType)
    {
        life -= value;
        bosshealthBar.UpdateHealth(life);
		 // The phase check runs before PhaseChange, so the new phase is known when the next state
		 // is chosen.
		 ChangePhaseCheck(life,initialHealth);
        PhaseChange();
        if (life <= 0)
        {
            AnimatorBase.PlayAnimation("Dead");
            stateMachine.SetState<CaptainCosplayDead>();
            bosshealthBar.Activate(false);
			spawner.KillAll();
            BossDied(this);
        }

    }

    private void CreateStateMachine()
    {
        stateMachine = new StateMachine();
		
		 // Targets are given as state names. The frost state leads to Vunerable, and Vunerable
		 // returns to WizardFrost in phases 2 and 4 and to WizardFireIdle otherwise.
		 initState.Init(stateMachine, this, "WizardFireIdle");
		 FireIdle.Init(stateMachine, this, "WizardFireIdle");
		 turnFireOffState.Init(stateMachine,this,"WizardFireIdle","WizardFrost");
		deadState.Init(stateMachine, this, "WizardFireIdle");
		inverableState.Init(stateMachine, this, "Vunerable");
		vulnerableState.Init(stateMachine,this,"WizardFrost","WizardFireIdle");
		stateMachine.AddState<WizardInitState>(initState);
		stateMachine.AddState<WizardFireIdle>(FireIdle);
		stateMachine.AddState<WizardTurnFireOff>(turnFireOffState);
        stateMachine.AddState<CaptainCosplayDead>(deadState);
		stateMachine.AddState<WizardFrost>(inverableState);
        stateMachine.AddState<Vunerable>(vulnerableState);
		// The machine starts in the init state, and GameStarted later moves it to fire idle.
		stateMachine.SetState<WizardInitState>();
    }

    /// <summary>
    /// Fire phases 1 and 3 lead to fire idle and phases 2 and 4 to the frost state; nothing changes
    /// while the phase has not moved.
    /// </summary>
    private void PhaseChange()
    {
        if (currentPhase != phaseChanged)
        {
            if (phaseChanged == BossBase.BossPhases.PHASE_1 || phaseChanged == BossBase.BossPhases.PHASE_3)
            {
                stateMachine.ChangeState<WizardFireIdle>();
                return;
            }
        }

        if (currentPhase != phaseChanged)
        {
            if (phaseChanged == BossBase.BossPhases.PHASE_2 || phaseChanged == BossBase.BossPhases.PHASE_4)
            {
                stateMachine.ChangeState<WizardFrost>();
                return;
            }
        }

    }

}
