/// <summary>
/// PlayerInput
/// Sort of controller class
/// </summary>
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Beast input. It reads the movement axes, and a release of the attack button either attacks or,
/// while charging, cancels back to moving.
/// </summary>
public class PlayerBeastInput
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
	/// Give the player awesome visual feedback if the attack have been successfull. We dont want to give boring handwork.
	/// </summary>
	public delegate void ButtonDelegates();

    /// <summary>
    /// The events are static, so subscribers hear every instance; only the pressed event is raised
    /// in this class.
    /// </summary>
    public static event ButtonDelegates Event_BeastButtonPressed;
    public static event ButtonDelegates Event_BeastButtonHoldedDown;

    /// <summary>
    /// Values that can are given by the move vector. This is useful if we would like some analog movement.
    /// </summary>
    float _movementXAxis;
    float _movementYAxis;

    //Timers
    float _chargeCounter;
    /// <summary>
    /// The flag is static and shared by every instance. It is true from the attack press until the
    /// release.
    /// </summary>
    public static bool ButtonsArePressed { get; private set; }

    bool _isCharge;
    bool _attackIsDone;


    Beast _player;
    StateMachine _stateMachine;

    public PlayerBeastInput(Beast playerController)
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
            // An inactive frame clears all press and charge state.
            _attackIsDone = false;
            _isCharge = false;
            ButtonsArePressed = false;

            _chargeCounter = 0.0f;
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
    /// Flips from the live axis without storing it, so facing can change during an attack while
    /// xAxis keeps its last value.
    /// </summary>
    public void CanFlip()
    {
        _player.CheckForFlip(InputController.GetAxis(ControllerHandler.currentController.Horizontal));
    }

    void Attack()
    {
        //Check for attack button
        if (InputController.GetButtonDown(ControllerHandler.currentController.Attack))
        {
            // A fresh press clears the charge state and the done flag, so each press gets exactly
            // one release action.
            _attackIsDone = false;
            _isCharge = false;
            _chargeCounter = 0.0f;
            ButtonsArePressed = true;

            // Raised after the flags are reset, so subscribers see the new press state.
            if (Event_BeastButtonPressed != null) Event_BeastButtonPressed.Invoke();

        }
        else if (InputController.GetButtonUp(ControllerHandler.currentController.Attack) && !_attackIsDone)
        {
            // While charging, the release cancels back to moving; otherwise it starts an attack.
            if (_isCharge)
            {
                _player.Animator.SetTrigger(PlayerBeastAnimator.CancelAction);
                _stateMachine.ChangeState<BeastMoveState>();
            }
            else
            {
                //To Beasty Attack State
                _stateMachine.ChangeState<BeastAttackState>();
            }

            // The reset runs after either branch, so the next release is ignored until a new
            // press.
            _attackIsDone = true;
            _isCharge = false;
            _chargeCounter = 0.0f;
            ButtonsArePressed = false;
        }
    }


}
