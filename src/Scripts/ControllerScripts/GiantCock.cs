/*
 * The GiantCock player form, summoned with Activate and dismissed by its ending state. Activate
 * places it, keeps it inactive and runs SummonFX. That coroutine plays Birth and, after 1.7 s,
 * unpauses the game, starts the life timer and sets finishedSummon and isActive. Update then
 * drives the state machine and, 10 s after the summon, switches to CockEndingState. Game
 * completion or loss triggers E_TransformToBeastMode with DISABLE_COCK. Its Update checks the
 * global GamePlayManager.GameIsPaused rather than isPlayerPaused.
 */
using UnityEngine;
using System.Collections;

public class GiantCock : PlayerBase {

    public CockCombat combat;

	public bool finishedSummon;
	public CockMoveState moveState;
	public CockAttackState attackState;
	public CockEndingState endingState;

	private PlayerCockInput playerInput;
	private float lifeTimer;

    public GiantCock()
    {
    }

	public PlayerCockInput Input { get { return playerInput; } }

	public PlayerCockAnimator Animator { get { return animator as PlayerCockAnimator; } }

    protected override void Update()
    {
        if (!GamePlayManager.GameIsPaused && isActive)
        {
            stateMachine.UpdateStateMachine(Time.deltaTime);

			// If the summon finishes at Time.time 30, the ending starts on the first frame after
			// 40. Clearing finishedSummon stops the switch from repeating each frame.
			if(finishedSummon && (Time.time - lifeTimer > 10.0f))
			{
				stateMachine.ChangeState<CockEndingState>();
				finishedSummon = false;
			}
        }
    }

    /// <summary>
    /// Removes this object's event listeners so that destroyed instances receive no round events.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();
        Eve.CancelListener(this, "GiantCock");
    }

	public void Activate()
	{
		// isActive stays false until SummonFX ends, so input and movement wait for the birth
		// animation.
		this.transform.localPosition = new Vector3(10.0f, -7.82f);
		gameObject.SetActive(true);
		isActive = false;
		finishedSummon = false;
		StartCoroutine(SummonFX());
	}

    public override void Init(GamePlayManager gameplayManager)
    {
        base.Init(gameplayManager);

        Eve.Listen<E_RoundState>(GameplayState, this);

        // Parenting to the gameplay manager makes Activate's localPosition relative to that
        // transform.
        this.transform.SetParent(gameplayManager.transform);

        CreateStateMachine();
		playerInput = new PlayerCockInput(this);
		// CreateStateMachine already sets CockMoveState; this repeats it after the input is built.
		stateMachine.SetState<CockMoveState>();

		playerInput.Init(stateMachine);
        combat.Init(gameplayManager);
    }


	protected override void GameCompleted()
	{
		isActive = false;
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
	}

	protected override void GameLost()
	{
		isActive = false;
		// Pauses the animation in place before the transform back is requested.
		animator.PauseAnimation(true);
		Eve.TriggerEvent(new E_TransformToBeastMode(OBROTRAState.DISABLE_COCK));
	}

	//Statemachine
	void CreateStateMachine()
	{
		stateMachine = new StateMachine();

		moveState.Init(stateMachine, this);
		attackState.Init(stateMachine, this);
		endingState.Init(stateMachine, this);


		stateMachine.AddState<CockMoveState>(moveState);
		stateMachine.AddState<CockAttackState>(attackState);
		stateMachine.AddState<CockEndingState>(endingState);
		stateMachine.SetState<CockMoveState>();
	}

	IEnumerator SummonFX()
	{
		// Waiting one frame lets SetActive in Activate take effect before the Birth animation is
		// played.
		yield return new WaitForEndOfFrame();
		animator.PlayAnimation(PlayerCockAnimator.Birth);
		yield return new WaitForSeconds(1.7f);

		// Arguments are (false, true), the same order as GameIsPaused(paused, playerIsPaused).
		Eve.TriggerEvent(new E_GameIsPaused(false, true));

		lifeTimer = Time.time;
		finishedSummon = true;
		isActive = true;
	}

    /// <summary>
    /// Listen to gameplay, start when gm says so
    /// </summary>
    void GameplayState(BaseEvent bEvent)
    {
        // Only isActive is restored; the current state is kept.
        E_RoundState rState = bEvent as E_RoundState;

        if (rState.State == RoundState.PLAYER_RESSURECTED)
        {
            isActive = true;
        }
    }
}
