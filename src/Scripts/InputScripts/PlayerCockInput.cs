/// <summary>
/// PlayerInput
/// Sort of controller class
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Giant-form input. It reads the movement axes, and a release of the attack button starts the
/// attack state.
/// </summary>
public class PlayerCockInput
{
	/// <summary>
	/// Start Charging if needed
	/// </summary>
	const float _chargeAttackStartTime = 0.3f;
	/// <summary>
	/// The time it takes to start acting up if held down
	/// </summary>
	const float _actionHoldTime = 0.5f;
	/// <summary>
	/// Values that can are given by the move vector. This is useful if we would like some analog movement.
	/// </summary>
	float _movementXAxis;
	float _movementYAxis;


	/// <summary>
	/// The flag is static and shared by every instance. It is true from the attack press until the
	/// release.
	/// </summary>
	public static bool ButtonsArePressed { get; private set; }


	bool _attackIsDone;

	GiantCock _player;
	StateMachine _stateMachine;

	public PlayerCockInput(GiantCock playerController)
	{
		_player = playerController;
	}

	public float xAxis { get { return _movementXAxis; } }

	public float yAxis { get { return _movementYAxis; } }

	public float AnimationMoveSpeed
	{
		get
		{
			//The movement speed(absolute), so that animator can play the correct movement animation
			float moveSpeed = 0.0f;

			// Input (0.5, -0.9) yields 0.5, because y is used only when x is about zero.
			if (!Mathf.Approximately(_movementXAxis, 0.0f))
			{
				moveSpeed = Mathf.Abs(_movementXAxis);
			}
			else if (!Mathf.Approximately(_movementYAxis, 0.0f))
			{
				moveSpeed = Mathf.Abs(_movementYAxis);
			}

			return moveSpeed;
		}
	}

	public void Init(StateMachine stateMachine)
	{
		_stateMachine = stateMachine;
	}

	/// <summary>
	/// Updates input for attacking
	/// </summary>
	public void UpdateInput()
	{
		//Can be activated or not
		if (!_player.isActive)
		{
			// While inactive, the press state is cleared every frame.
			_attackIsDone = false;
			ButtonsArePressed = false;

			return;
		}

		//Listen to attack button
		Attack();
	}

	/// <summary>
	/// Updates input for movement.
	/// </summary>
	public void UpdateMovement()
	{
		//Can be activated or not
		if (!_player.isActive)
		{
			_movementXAxis = 0.0f;
			_movementYAxis = 0.0f;
			return;
		}

		//Get movement from Horizontal & Vertical axis AND assign it to the global variables _movementXAxis & _movementYAxis
		_movementXAxis = InputController.GetAxis(ControllerHandler.currentController.Horizontal);
		// Both axes are stored before the flip check, so xAxis matches the flip decision.
		_movementYAxis = InputController.GetAxis(ControllerHandler.currentController.Vertical);

		//Check for a flip action
		_player.CheckForFlip(_movementXAxis);
	}

	/// <summary>
	/// The attack fires on release, not on press. _attackIsDone stops a second release from acting
	/// again before the next press.
	/// </summary>
	void Attack()
	{
		//Check for attack button
		if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
		{
			_attackIsDone = false;
			ButtonsArePressed = true;
		}
		else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack) && !_attackIsDone)
		{
			//To attack state
			_stateMachine.ChangeState<CockAttackState>();

			_attackIsDone = true;
			ButtonsArePressed = false;
		}
	}

	/// <summary>
	/// Dead zone of 0.2 on either axis; exactly 0.2 counts as not moving.
	/// </summary>
	bool IsPlayerMoving()
	{
		//The Playeres own movement speed threshold check.
		if (_movementXAxis > 0.2f || _movementXAxis < -0.2f || _movementYAxis > 0.2f || _movementYAxis < -0.2f)
			return true;

		return false;
	}
}
