/*
 * Turns controller input into player actions once per frame. The active player state calls
 * UpdateInput and UpdateMovement. UpdateMovement caches the two movement axes, which xAxis, yAxis,
 * AnimationMoveSpeed and the dead-zone test IsPlayerMoving all read. UpdateInput runs the attack,
 * action and swap handlers, which time held buttons with Time.deltaTime and switch the shared
 * StateMachine into charge, attack, dodge, throw or special-weapon states. Init must supply the
 * state machine before any of those transitions can run. The button events are static, so every
 * subscriber hears them whichever instance raises them.
 */
using System;

public class PlayerInput
{
	public delegate void ButtonDelegates();

	/// <summary>
	/// Static events run synchronously inside UpdateInput or UpdateMovement, and a subscriber stays
	/// attached until it removes itself.
	/// </summary>
	public static event ButtonDelegates Event_AttackButtonPressed;
	public static event ButtonDelegates Event_ActionButtonPressed;
	public static event ButtonDelegates Event_AttackButtonHoldedDown;
	public static event ButtonDelegates Event_ActionButtonHoldedDown;
	public static event ButtonDelegates Event_WeaponSwapButtonPressed;
	public static event ButtonDelegates Event_JoystickDragged;
	public static event ButtonDelegates Event_JoystickAndActionButtonsPressed;

	/// <summary>
	/// Seconds attack must be held before charging can begin; with maxChargeTime at its default 3,
	/// the charge attack starts after 0.3 + 3 = 3.3 seconds of holding.
	/// </summary>
	private const float _chargeAttackStartTime = 0.3f;
	/// <summary>
	/// Seconds action must be held before the press counts as a hold, which clears canInteract and
	/// raises the held-down event.
	/// </summary>
	private const float _actionHoldTime = 0.1f;

	private bool _isCharge;
	/// <summary>
	/// Both done flags are cleared on each new press and set once that press is resolved, so the
	/// hold and release branches ignore the rest of it.
	/// </summary>
	private bool _attackIsDone;
	private bool _actionIsDone;
	private bool canInteract;

	private float _movementXAxis;
	private float _movementYAxis;
	private float _chargeCounter;
	private float _actionCounter;

	private Player player;
	private StateMachine _stateMachine;

    /// <summary>
    /// Only gates the unarmed attack on release; weapon, throw, dodge and special attacks do not
    /// check it.
    /// </summary>
    public bool PlayerCanAttack = true;

	public bool CanInteract
	{
		get { return canInteract; }
		set { canInteract = value; }
	}
	
	/// <summary>
	/// True from the attack press until its release, even when a hold already resolved the press.
	/// </summary>
	public bool AttackButtonPressed { get; private set; }

	public float xAxis
	{
		get { return _movementXAxis; }
	}
	
	public float yAxis
	{
		get { return _movementYAxis; }
	}

	/// <summary>
	/// Magnitude of whichever axis is larger, e.g. x = -0.8, y = 0.5 gives 0.8; PlayerMoveState
	/// hands it to the animator.
	/// </summary>
	public float AnimationMoveSpeed
	{
		get
		{
			if (Math.Abs(_movementXAxis) >= Math.Abs(_movementYAxis))
			{
				return Math.Abs(_movementXAxis);
			}

			if (Math.Abs(_movementXAxis) < Math.Abs(_movementYAxis))
			{
				return Math.Abs(_movementYAxis);
			}

			return 0;
		}
	}

	public PlayerInput(Player playerController)
	{
		player = playerController;
	}

	public void Init(StateMachine stateMachine)
	{
		_stateMachine = stateMachine;
	}

	public void UpdateInput()
	{
		// While inactive, the attack press state is cleared, so any charge restarts from zero once
		// input resumes; action and swap are not polled.
		if (!player.isActive)
		{
			_attackIsDone = false;
			_isCharge = false;
			_chargeCounter = 0;
			AttackButtonPressed = false;
			return;
		}

        Attack();
		Action();
		SwapWeapon();
	}

	public void UpdateMovement()
	{
		if (!player.isActive)
		{
			_movementXAxis = 0;
			_movementYAxis = 0;
			return;
		}
		
		// Uses GetButton, unlike the GetButtonDown used for swap, so the beast-mode event is
		// raised on every call in which that check passes.
		if (InputController.GetButton(ControllerHandler.currentController.Unleash))
		{
			Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.ENABLE_BEAST));
		}
		
		_movementXAxis = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
		_movementYAxis = InputController.GetAxis(ControllerHandler.currentController.Vertical);

		// Raised only past the 0.1 dead zone, using the axes just read.
		if (Event_JoystickDragged != null)
		{
			if (IsPlayerMoving())
				Event_JoystickDragged();
		}
	}

	public void StopMoving()
	{
		_movementXAxis = 0;
		_movementYAxis = 0;
	}
	
	private void SwapWeapon()
	{
		if (InputController.GetButtonDown(ControllerHandler.currentController.Swap))
		{
			Eve.TriggerEvent(new E_TurnWeapon());

			if (player.weaponManager.CurrentWeapon != null)
			{
				if (player.gameplayManager.GameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo)
					player.gameplayManager.GameManager.missionsLoader.CheckIfMissionIsCompleted("A2");
			}

			if (Event_WeaponSwapButtonPressed != null)
				Event_WeaponSwapButtonPressed();
			
			GameManager.Instance.soundManager.PlayFXSound(UIAudio.SwitchWeapon);
		}
	}
	
	private void Action()
	{
		if (InputController.GetButtonDown(ControllerHandler.currentController.Action))
		{
			_actionIsDone = false;

            // canInteract is set only by a press made while standing still, and is cleared after
            // 0.1 s of holding or on release, so interaction code must read CanInteract within
            // that window.
            if (!IsPlayerMoving())
                canInteract = true;

            if (Event_ActionButtonPressed != null)
				Event_ActionButtonPressed();

			_actionCounter = 0; 
		}

		else if (InputController.GetButton(ControllerHandler.currentController.Action) && !_actionIsDone)
		{
			_actionCounter += UnityEngine.Time.deltaTime;

			// Past the hold time, the held-down event fires on every frame the button stays down,
			// not just once.
			if (_actionCounter > _actionHoldTime)
			{
				canInteract = false;

				if (Event_ActionButtonHoldedDown != null)
					Event_ActionButtonHoldedDown();
			}
		}

		else if (InputController.GetButtonUp(ControllerHandler.currentController.Action) && !_actionIsDone)
		{
			// Releasing action while moving starts a dodge unless one is already running.
			// IsPlayerMoving reads the axes from the last UpdateMovement call. In PlayerMoveState
			// that is the previous frame, because UpdateInput runs first there.
			if (IsPlayerMoving() && !(player.CurrentState is PlayerDodgeState))
			{
				_stateMachine.ChangeState<PlayerDodgeState>();

				if (Event_JoystickAndActionButtonsPressed != null)
					Event_JoystickAndActionButtonsPressed();
			}

			canInteract = false;
			_actionIsDone = true;
		}
	}

	private void Attack()
	{
		if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
		{

			_attackIsDone = false;
			_isCharge = false;
			_chargeCounter = 0;
			AttackButtonPressed = true;

            if (Event_AttackButtonPressed != null)
				Event_AttackButtonPressed();
		}
		
		else if (InputController.GetButton(ControllerHandler.currentController.Attack) && !_attackIsDone)
		{
            
			_chargeCounter += UnityEngine.Time.deltaTime;

			// Charge window: held longer than 0.3 s but less than maxChargeTime, and only until
			// charging has begun.
			if (_chargeCounter > _chargeAttackStartTime && _chargeCounter < player.chargingState.maxChargeTime && !_isCharge)
			{
                    // Unarmed: enter charging; _isCharge stops this branch from repeating.
                    if (player.weaponManager.CurrentWeapon == null)
                    {
                        _isCharge = true;
                        _stateMachine.ChangeState<PlayerChargingState>();
                    }
                    else
                    {
                        // A ready legendary special weapon fires on hold instead of charging. It
                        // fires outside boss rounds or when LevelInfo is null; in a boss round
                        // nothing starts, yet the press is still marked done, so the release does
                        // nothing.
                        if (player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY 
                            && player.weaponManager.SpecialWeaponBehaviour != null
                            && !player.weaponManager.SpecialWeaponBehaviour.IsUsed
                            && !player.weaponManager.SpecialWeaponBehaviour.isActive)
                        {
                            if (player.gameplayManager.LevelInfo != null && !player.gameplayManager.LevelInfo.isBossRound)
                            {
                                _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                            }
                            else
                            {
                                if (player.gameplayManager.LevelInfo == null)
                                {
                                    _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                                }
                            }
                            _attackIsDone = true;
                        }
                    }

                    // For armed non-legendary holds _isCharge never turns true, so this event
                    // repeats every frame until the counter reaches maxChargeTime.
                    if (Event_AttackButtonHoldedDown != null)
                        Event_AttackButtonHoldedDown();
			}
			
			// The charge attack starts once holding exceeds maxChargeTime + 0.3 s, 3.3 s by
			// default.
			if (_chargeCounter > player.chargingState.maxChargeTime + _chargeAttackStartTime && _isCharge)
			{
				_stateMachine.ChangeState<PlayerChargeState>();
				_isCharge = false;
			}
		}
		
		else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack) && !_attackIsDone)
		{
			// Release priority: cancel an unfinished charge, attack out of a dodge, a weapon
			// attack, then the unarmed attack.
			if (_isCharge)
			{
				player.PlayerAnimator.SetTrigger("Cancel");
				_stateMachine.ChangeState<PlayerMoveState>();
			}
                
			else if (player.CurrentState is PlayerDodgeState)
			{
				_stateMachine.ChangeState<PlayerDodgeAttackState>();
			}

			else if (player.weaponManager.CurrentWeapon != null)
			{
				// A legendary weapon without a special behaviour does nothing on release. An
				// active, unused special behaviour fires, with the same boss-round rule as on
				// hold. Otherwise the weapon swings, or is thrown if throwable.
				if (player.weaponManager.CurrentWeapon.weaponRarety != Rarety.LEGENDARY ||
                    (player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY &&
                     player.weaponManager.SpecialWeaponBehaviour != null))
				{
                    if (player.weaponManager.CurrentWeapon.weaponRarety == Rarety.LEGENDARY && player.weaponManager.SpecialWeaponBehaviour.isActive && !player.weaponManager.SpecialWeaponBehaviour.IsUsed) 
                    {

                        if (player.gameplayManager.LevelInfo != null && !player.gameplayManager.LevelInfo.isBossRound)
                        {
                            _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                        }
                        else
                        {
                            if (player.gameplayManager.LevelInfo == null)
                            {
                                _stateMachine.ChangeState<PlayerSpecialWeaponAttackState>();
                            }
                        }
                        

                    }
                    else if (player.weaponManager.CurrentWeapon.weaponType != WeaponType.THROWABLE)
                    {
                        _stateMachine.ChangeState<PlayerWeaponAttackState>();
                    }
                    else
                    {
                        _stateMachine.ChangeState<PlayerThrowState>();
                    }
				}
			}
			else
			{
                if (PlayerCanAttack)
				_stateMachine.ChangeState<PlayerAttackState>();
			}

			_attackIsDone = true;
			_isCharge = false;
			_chargeCounter = 0;
			AttackButtonPressed = false;
		}
		
		else if(InputController.GetButtonUp(ControllerHandler.currentController.Attack))
		{
			AttackButtonPressed = false;
		}
	}

	private bool IsPlayerMoving()
	{
		// Dead zone of 0.1 on each axis, exclusive, so a value of exactly 0.1 counts as still.
		if (_movementXAxis > 0.1f || _movementXAxis < -0.1f || _movementYAxis > 0.1f || _movementYAxis < -0.1f)
		{
			return true;
		}
		
		return false;
	}

	
}
