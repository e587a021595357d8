/*
 * The Beast player form. Enabling it starts the beast theme, and disabling it resumes the previous
 * music. Init wires everything in a required order: base Init, the round-state listener, the
 * input, then the state machine, which the input's Init needs. Move and attack states share the
 * machine, starting in move. A PLAYER_RESSURECTED round event reactivates the Beast in its move
 * state.
 */
using UnityEngine;

public class Beast : PlayerBase
{

    public BeastCombat combat;

    public BeastMoveState moveState;
    public BeastAttackState attackState;
    public AudioPrefab beastTheme;

    private PlayerBeastInput _playerInput;

    public Beast()
    {
    }

    public PlayerBeastInput Input { get { return _playerInput; } }

    public PlayerBeastAnimator Animator { get { return animator as PlayerBeastAnimator; } }

    void OnEnable()
    {
        isActive = true;

        gameplayManager.GameManager.soundManager.PlayMusic(beastTheme, false);
    }

    void OnDisable()
    {
        gameplayManager.GameManager.soundManager.ResumePreviousMusic();
    }

    /// <summary>
    /// CreateStateMachine must run before _playerInput.Init, because Init stores the stateMachine
    /// reference.
    /// </summary>
    public void Init(GamePlayManager gameplayManager, Combo combo)
    {
        base.Init(gameplayManager);

        Eve.Listen<E_RoundState>(GameplayState, this);

        _playerInput = new PlayerBeastInput(this);
        CreateStateMachine();
        _playerInput.Init(stateMachine);
        combat.Init(gameplayManager, combo);

    }

    /// <summary>
    /// The state is reset to move before the object is deactivated, so re-enabling does not resume
    /// inside the attack state.
    /// </summary>
    public void DisableBeast()
    {
        // Change State to avoid infinite idle animation / collider knocked out
        if (stateMachine != null && !(stateMachine.CurrentState is BeastMoveState))
        {
            stateMachine.ChangeState<BeastMoveState>();
        }

        gameObject.SetActive(false);
        isActive = false;
    }

    //Statemachine
    void CreateStateMachine()
    {
        stateMachine = new StateMachine();

        moveState.Init(stateMachine, this);
        attackState.Init(stateMachine, this);

        stateMachine.AddState<BeastMoveState>(moveState);
        stateMachine.AddState<BeastAttackState>(attackState);
        stateMachine.SetState<BeastMoveState>();
    }

    /// <summary>
    /// Unlike GiantCock, resurrection also forces the move state, which drops any attack in
    /// progress.
    /// </summary>
    void GameplayState(BaseEvent bEvent)
    {
        E_RoundState rState = bEvent as E_RoundState;

        if (rState.State == RoundState.PLAYER_RESSURECTED)
        {
            isActive = true;
            stateMachine.ChangeState<BeastMoveState>();
        }
    }
}
