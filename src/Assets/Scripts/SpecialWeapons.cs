/*
 * Base for special weapons, holding charges, duration and damage settings plus the hooks
 * subclasses override. InitWeapon sets charges and references; a subclass's state start typically
 * spends a charge with DecreaseCharges, the base Update ends the effect through OnDurationEnd once
 * weaponDuration passes, and ChargesCheck marks the weapon used when charges run out. Round and
 * dodge-pause events arrive through Eve listeners registered in Awake.
 */
using UnityEngine;

public class SpecialWeapons : MonoBehaviour, ICanDamage, EventListener
{
	public delegate void SpecialWeaponAbilityFinishedDelegate();

	/// <summary>
	/// Static, so raised for any instance; only the base OnDurationEnd raises it, so overrides that
	/// skip the base call never do.
	/// </summary>
	public static event SpecialWeaponAbilityFinishedDelegate Event_SpecialABilityFinished;

	protected const string Attack = "Attacking";

	public CanDamageID.ID _ownerId;
	public DamageType _damageType;

	public GameObject weaponFX;

	public Sprite rightHand;

	public Sprite leftHand;

	public float weaponDamage = 10;

	protected int weaponCharges = 1;

	protected float attackDuration = .5f;

	protected float weaponDuration;

	public bool isActive;
	
	public bool isUsed;

    public bool skipAttackAnimation;

	public bool buttonDepedant;

	public float timer;

	protected bool isDodgePaused;

	protected Player player;

	protected Animator animator;

	private int initialCharges;

	protected GamePlayManager gameplayManager;
	
	private float weaponDurationTimer;

	#region Properties

	public bool IsUsed
	{
		get { return isUsed; }
	}

	public float DamageValue
	{
		get { return weaponDamage; }
	}

	public int WeaponCharges
	{
		get
		{
			return weaponCharges;
		}
	}

	public float WeaponDuration
	{
		get
		{
			return weaponDuration;
		}
	}

	public float AttackDuration
	{
		get
		{
			return attackDuration;
		}
	}

	public CanDamageID.ID ownerId
	{
		get { return _ownerId; }
	}
	
	public DamageType DamageType
	{
		get { return _damageType; }
	}

	#endregion

	protected virtual void Awake()
	{
		animator = GetComponentInChildren<Animator>();

		Eve.Listen<E_RoundState>(Round, this);
		
		Eve.Listen<E_SpecialWeaponDodgePause>(PauseSpecialWeaponUI, this);
	}

	protected virtual void Update()
	{
		// Subclasses that override Update without calling this one get no duration timer at all.
		if (!GamePlayManager.GameIsPaused && !isDodgePaused && isActive)
		{
			weaponDurationTimer += Time.deltaTime;
			// Example: with weaponDuration 10 the effect ends on the first frame where accumulated
			// unpaused active time passes 10 seconds; the timer then restarts from 0.
			if (weaponDurationTimer > weaponDuration)
			{
				weaponDurationTimer = 0;
				OnDurationEnd();
			}
		}
	}

    #region EVENTS

    private void OnDestroy()
    {
		Eve.CancelListener(this, "SpecialWeapons");
    }

    #endregion


	public virtual void InitWeapon(Player player, WeaponItem weapon, GamePlayManager gameplayManager)
	{
		weaponCharges = weapon.charges;
		initialCharges = weapon.charges;
		this.player = player;
		this.gameplayManager = gameplayManager;
	}

	public virtual void SetWeapon()
	{
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
	}

	public virtual void Deactivate()
	{
        transform.localRotation = Quaternion.identity;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
	}

	public virtual void OnSpecialWeaponStateStart()
	{
	}

	public virtual void OnSpecialWeaponAttack()
	{
	}

	public virtual void OnSpecialWeaponStateEnd()
	{
	}

	public virtual void OnStateEnd()
	{
	}

	public virtual void RangedWeaponCollision(EnemyBase enemyTransform, IDamageable enemyDamageable)
	{
	}

	protected void DecreaseCharges(bool hasCharges = true) 
	{
        // Pre-decrement: with 3 charges the event carries 2 and the field is left at 2.
        Eve.TriggerEvent(new E_StartSpecialWeaponCharge(hasCharges, weaponDuration, --weaponCharges, initialCharges));
    }

	protected void ChargesCheck()
	{
		// Exhausted charges are refilled to initialCharges at once, with isUsed as the only record
		// that the weapon is spent.
		if (weaponCharges <= 0)
		{
			weaponCharges = initialCharges;
			isUsed = true;

		}
	}
	
	protected virtual void OnDurationEnd()
	{
		if (Event_SpecialABilityFinished != null)
			Event_SpecialABilityFinished();
	}

	protected virtual void OnRoundReset()
	{
		weaponCharges = initialCharges;
	}
	
	private void PauseSpecialWeaponUI(BaseEvent bEvent)
	{
		var e = bEvent as E_SpecialWeaponDodgePause;
		isDodgePaused = e.Pause;
	}

	private void Round(BaseEvent bEvent)
	{
		var e = bEvent as E_RoundState;

		// A completed or lost round restores charges; starting a round changes nothing, and isUsed
		// stays as it is.
		switch (e.State)
		{
			case RoundState.GAME_STARTED:
				break;
			
			case RoundState.GAME_COMPLETED:
			case RoundState.GAME_LOST:
				OnRoundReset ();
				break;
		}
	}
}
