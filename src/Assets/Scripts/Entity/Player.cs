/*
 * Holds the player's health, damage intake, one-shot resurrection, beast transformation and the
 * state machine of player states. Init wires base setup, input, combat, the state machine and the
 * weapon manager in a set order, then fills health. OnHit filters by source and passes to
 * TakeDamage. TakeDamage applies percent reduction and broadcasts the new health, then dies,
 * spends a resurrection, or picks a reaction from the current state and damage type. isActive
 * gates all incoming damage and is toggled by transformations, death and round events.
 */
using System.Collections;
using UnityEngine;

public class Player : PlayerBase, IDamageable
{
    public PlayerCombat combat;
    public PlayAudioOnAnimator audioFromAnimator;
    public WeaponEquipmentManager weaponManager;

    public PlayerMoveState moveState;
    public PlayerAttackState attackState;
    public PlayerWeaponAttackState weaponAttackState;
    public PlayerSpecialWeaponAttackState specialWeaponAttackState;
    public PlayerDodgeState dodgeState;
    public PlayerThrowWeaponState throwWeaponState;
    public PlayerThrowState throwState;
    public PlayerChargingState chargingState;
    public PlayerChargeState chargeState;
    public PlayerDamageState damageState;
    public PlayerKnockBack knockBackState;
    public PlayerDodgeAttackState dodgeAttackState;
    public PlayerFakeDeathState fakeDeathState;
    public PlayerRessurectionState ressurectionState;
    public PlayerBubbleState bubbleState;

    /// <summary>
    /// Current health. HealthPickedUP clamps it to initialHealth at the top; damage can take it
    /// below zero before death handling.
    /// </summary>
    private float _currentHealth;
	/// <summary>
	/// Percent of incoming damage removed in TakeDamage; for example, 25 turns 20 damage into 15.
	/// </summary>
	private float damageReduction;

    //fake death/ressurection
    private bool isInvisible;
    private PlayerInput _playerInput;
    private Collider2D myCollider;
    /// <summary>
    /// One-shot flag: the first lethal hit while it is set adds resurrectionHealth instead of
    /// killing, then clears the flag.
    /// </summary>
    public bool playerCanressurect;
    private float resurrectionHealth;

    /// <summary>
    /// Starting health and also the cap applied by HealthPickedUP.
    /// </summary>
    public float initialHealth = 100f;

    public delegate void PlayerBaseDelegate(DamageType damageType);
    /// <summary>
    /// Static event raised after every damage application that passes OnHit, carrying the damage
    /// type.
    /// </summary>
    public static event PlayerBaseDelegate Event_PlayerGot_Hit_By_Damage_Type;

    #region Properties
    public float LifeValue
    {
        get { return _currentHealth; }
    }

    public PlayerInput Input
    {
        get { return _playerInput; }
    }

    public PlayerAnimator PlayerAnimator
    {
        get { return animator as PlayerAnimator; }
    }

    public bool CanBeDamaged
    {
        get; set;
    }

    public float AttackDistance
    {
        get
        {
            if (weaponManager.CurrentWeapon != null)
            {
                return weaponManager.CurrentWeapon.GetRange();
            }
            else
            {
                // Unarmed melee reach used by PlayerCombat.MeleeAttack; weapons supply their own
                // range.
                return 5.5f;
            }
        }
    }

    public bool CanInteract
    {
        get
        {
            // Both conditions are required: the input flag allows interaction and the player is in
            // the plain move state.
            if (_playerInput.CanInteract && CurrentState is PlayerMoveState)
            {
                return true;
            }
            return false;
        }
    }
    #endregion

    #region Initilazition
    /// <summary>
    /// The order matters. PlayerInput is constructed before CreateStateMachine, but its Init runs
    /// after because it needs stateMachine. combat.Init must run before any attack uses the combo.
    /// </summary>
    public void Init(GamePlayManager gameplayManager, Combo combo)
    {
        base.Init(gameplayManager);

        transform.SetParent(gameplayManager.transform);
        myCollider = GetComponent<Collider2D>();

        _playerInput = new PlayerInput(this);
        combat.Init(combo);
        CreateStateMachine();
        _playerInput.Init(stateMachine);
        weaponManager.Init(this, gameplayManager);

        _currentHealth = initialHealth;
        isActive = true;
    }
    #endregion

	#region Custom Methods
	public void SetDamageReduction(float DamageReduction)
	{
		damageReduction = DamageReduction;
	}

    /// <summary>
    /// Arms a single resurrection; bonusHp is added to health at the moment of the lethal hit.
    /// </summary>
    public void PlayerCanResurect(float bonusHp)
    {
        playerCanressurect = true;
        resurrectionHealth = bonusHp;
    }

    public void OnHit(CanDamageID.ID ID, float DamageValue, DamageType DamageType, float DamageModifier, CharacterID[] ModifierTarget)
	{
        if (isActive)
        {
            // Only enemy, trap and boss sources hurt the player. The modifier arguments are not
            // used here.
            if (ID == CanDamageID.ID.Enemy || ID == CanDamageID.ID.Trap || ID == CanDamageID.ID.Boss)
            {
                TakeDamage(DamageValue, DamageType);
            }
        }
	}

    public void TransformToPlayer(Vector3 beastPosition)
    {
        transform.position = beastPosition;
        gameObject.SetActive(true);
        PlayerAnimator.BeastMode(OBROTRAState.ENABLE_OBROTRA);
        // isActive is left false, so OnHit ignores damage until something such as
        // TransformTo(OBROTRA) sets it back.
        isActive = false;
    }

	public void TakeDamage(float damage, DamageType damageType)
	{
        // Percent reduction, for example 20 - 20 × 25/100 = 15. Analytics below logs the unreduced
        // damage cast to int.
        float amountOfDamageAfterReduction = damage - (damage * (damageReduction / 100));

        _currentHealth -= amountOfDamageAfterReduction;

        Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));

        if (Event_PlayerGot_Hit_By_Damage_Type != null)
        {
            Event_PlayerGot_Hit_By_Damage_Type.Invoke(damageType);
        }

        AnalyticsHelper.LogEnemyDamage((int)damage);

        if (_currentHealth <= 0)
        {
            if (!playerCanressurect)
            {
                Die();
                _currentHealth = 0;
            }
            else
            {
                // Bonus health is added to the overshot value, so -5 with 50 bonus yields 45, not
                // 50.
                _currentHealth += resurrectionHealth;
                playerCanressurect = false;
                Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
            }
        }
        else
        {
            // While attacking, the hit only flashes the overlay and does not change state, so
            // attacks are not interrupted.
            if (stateMachine.CurrentState is PlayerAttackState || stateMachine.CurrentState is PlayerWeaponAttackState
                    || stateMachine.CurrentState is PlayerSpecialWeaponAttackState)
            {
                Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
            }
            else
            {
                // EXPLOSION and CHARGE_ATTACK always stagger. ELECTRICITY and ACID only flash.
                // NORMAL and DOUBLE_DAMAGE stagger unless invisible. CAT staggers with its own
                // overlay. Other types change health only.
                switch (damageType)
                {
                    case DamageType.EXPLOSION:
                    case DamageType.CHARGE_ATTACK:
                        stateMachine.ChangeState<PlayerDamageState>();
                        Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
                        break;
                    case DamageType.ELECTRICITY:
                    case DamageType.ACID:
                        Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
                        break;
                    case DamageType.NORMAL:
                    case DamageType.DOUBLE_DAMAGE:
                        if (!isInvisible)
                        {
                            stateMachine.ChangeState<PlayerDamageState>();
                        }
                        Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.DAMAGE));
                        break;
                    case DamageType.CAT:
                        stateMachine.ChangeState<PlayerDamageState>();
                        Eve.TriggerEvent(new E_CameraOverlays(CameraOverlays.CAT));
                        break;
                }
            }
        }
	}

	/// <summary>
	/// BEAST hides weapons, disables colliders and stops damage. OBROTRA reverses this and plays
	/// the hyper animation if the round already reached ALL_ENEMIES_DIED.
	/// </summary>
	public void TransformTo(OBROTRAState state)
	{
        if(state == OBROTRAState.BEAST)
        {
            dodgeState.ShowWeapons(false);
            PlayerIsInvisible(true);
			isActive = false;
        }
        else if(state == OBROTRAState.OBROTRA)
        {
            dodgeState.ShowWeapons(true);
            PlayerIsInvisible(false);
            isActive = true;

            if(GamePlayManager.GameState == RoundState.ALL_ENEMIES_DIED)
            {
                animator.PlayAnimation(PlayerAnimator.Hyper);
            }
        }
	}

    public void PlayerInteracted()
    {
        _playerInput.CanInteract = false;
    }

	public void HealthPickedUP(float amount)
	{
		// Adds the amount and clamps to initialHealth, so 90 + 20 becomes 100; there is no lower
		// clamp.
		_currentHealth += amount;
		if (_currentHealth > initialHealth)
		{
			_currentHealth = initialHealth;
		}

        Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
	}

    public void DrainHealth(float amount)
    {
        // Sets health to the given value instead of subtracting it. At zero or below it dies
        // without broadcasting E_PlayerHealth.
        _currentHealth = amount;

        if (_currentHealth <= 0)
        {
            Die();
        }
        else
        {
            Eve.TriggerEvent(new E_PlayerHealth(_currentHealth));
        }
    }

	public void PlayerIsInvisible(bool status)
	{
        // Invisible means the main collider and the interactive collider are off, so the player
        // cannot be touched or interact.
        myCollider.enabled = !status;
        fakeDeathState.Colliders.DodgeColliders(!status);
		isInvisible = status;
	}

	public void ActivateFakeDeath(bool state)
	{
        if (state)
        {
            stateMachine.ChangeState<PlayerFakeDeathState>();
        }
        else
        {
            stateMachine.ChangeState<PlayerRessurectionState>();
        }
	}

    public void EnterBubbleState()
    {
        stateMachine.ChangeState<PlayerBubbleState>();
    }

	public void Slam()
	{
		// The player is moved off screen before the slam animation is triggered.
		PlaceOffscreen();
        animator.SetTrigger(PlayerAnimator.Slam);
	}
    #endregion

    #region StateMachine
    private void CreateStateMachine()
    {
        // Each state gets the machine and the player before it is registered; the machine starts
        // in the move state.
        stateMachine = new StateMachine();
        moveState.Init(stateMachine, this);
        attackState.Init(stateMachine, this);
        weaponAttackState.Init(stateMachine, this);
        specialWeaponAttackState.Init(stateMachine, this);
        dodgeState.Init(stateMachine, this);
        dodgeAttackState.Init(stateMachine, this);
        throwState.Init(stateMachine, this);
        throwWeaponState.Init(stateMachine, this);
        chargingState.Init(stateMachine, this);
        chargeState.Init(stateMachine, this);
        damageState.Init(stateMachine, this);
        knockBackState.Init(stateMachine, this);
        fakeDeathState.Init(stateMachine, this);
        bubbleState.Init(stateMachine, this);
        ressurectionState.Init(stateMachine, this);

        stateMachine.AddState<PlayerMoveState>(moveState);
        stateMachine.AddState<PlayerAttackState>(attackState);
        stateMachine.AddState<PlayerWeaponAttackState>(weaponAttackState);
        stateMachine.AddState<PlayerSpecialWeaponAttackState>(specialWeaponAttackState);
        stateMachine.AddState<PlayerDodgeState>(dodgeState);
        stateMachine.AddState<PlayerThrowState>(throwState);
        stateMachine.AddState<PlayerThrowWeaponState>(throwWeaponState);
        stateMachine.AddState<PlayerChargingState>(chargingState);
        stateMachine.AddState<PlayerChargeState>(chargeState);
        stateMachine.AddState<PlayerDamageState>(damageState);
        stateMachine.AddState<PlayerKnockBack>(knockBackState);
        stateMachine.AddState<PlayerDodgeAttackState>(dodgeAttackState);
        stateMachine.AddState<PlayerFakeDeathState>(fakeDeathState);
        stateMachine.AddState<PlayerRessurectionState>(ressurectionState);
        stateMachine.AddState<PlayerBubbleState>(bubbleState);

        stateMachine.SetState<PlayerMoveState>();
    }
    #endregion

    #region GameStateOverrideMethods
    protected override void GameStarted()
    {
        isActive = true;
        animator.PauseAnimation(false);
        animator.PlayAnimation(PlayerAnimator.defaultAnimation);
    }

    protected override void GameEnemiesDied()
    {
        base.GameEnemiesDied();
        animator.PlayAnimation(PlayerAnimator.Hyper);
        // With every enemy dead, the hyper animation plays and controls are switched off.
        Eve.TriggerEvent(new E_ChangeControls(Controls.CONTROLS_OFF));

		if (audioFromAnimator != null)
		{
            audioFromAnimator.PlayAudioFromAnimator("VO_10");
		}
    }

    protected override void GameCompleted()
    {
        RoundFinishedBehavior();
    }

    protected override void GameLost()
    {
        animator.PauseAnimation(true);
        RoundFinishedBehavior();
    }

    protected override void RessurectPlayer()
    {
        isActive = true;
        gameObject.SetActive(true);
        _currentHealth = initialHealth;
        animator.PauseAnimation(false);
        animator.SetTrigger(PlayerAnimator.Getup);
        // PlayerIsInvisible(false) re-enables colliders and clears isInvisible. It is then set
        // true so normal hits cause no stagger for one second, until the coroutine clears it.
        PlayerIsInvisible(false);
        Eve.TriggerEvent(new E_ResetHealthBar(true));
        isInvisible = true;
        StartCoroutine(InivisibleAfterRessurect(1));
        stateMachine.ChangeState<PlayerMoveState>();
    }
    #endregion

    #region PrivateMethods
    /// <summary>
    /// Stops damage, disables colliders, drops the weapon and breaks the combo. The PLAYER_DIED
    /// round state is raised two seconds later so the death animation can play.
    /// </summary>
    protected void Die()
    {
        isActive = false;
        PlayerIsInvisible(true);
        weaponManager.UnuseWeapon(false);
        animator.SetTrigger(PlayerAnimator.Death);
        StartCoroutine(DelayForGameOverScreen(2f));
        combat.Combo.ComboBreak();
    }

    public override void Flip()
    {
        base.Flip();

        // Besides the base flip, the transform is rotated 180 degrees around y to mirror the
        // sprite.
        Vector3 facingDirection = transform.eulerAngles;
		facingDirection.y += 180f;
		transform.eulerAngles = facingDirection;
    }

    private void RoundFinishedBehavior()
    {
        // The health check runs before health is reset below, so it sees the health the round
        // ended with.
        gameplayManager.GameManager.missionManager.HealthLowCheck(_currentHealth, initialHealth);

        if(EnemyChargingState.AllEnemiesInterupted && LoadingManager.ActiveScene != "SlaughterHouse")
        {
            gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("B18");
        }
        weaponManager.UnuseWeapon(false);
        // Health, weapon, combo, state and movement are all reset, and isActive is cleared until
        // the next GameStarted.
        _currentHealth = initialHealth;
        combat.Combo.ComboBreak();
        stateMachine.ChangeState<PlayerMoveState>();
        _playerInput.StopMoving();
        isActive = false;
    }
    #endregion

    #region Coroutines
    private IEnumerator DelayForGameOverScreen(float delay)
    {
        yield return new WaitForSeconds(delay);
        Eve.TriggerEvent(new E_RoundState(RoundState.PLAYER_DIED));
    }

    private IEnumerator InivisibleAfterRessurect(float delay)
    {
        yield return new WaitForSeconds(delay);
        isInvisible = false;
    }
    #endregion
}
