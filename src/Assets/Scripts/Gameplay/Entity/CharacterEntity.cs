/*
 * Base for characters driven by a state machine, which Update and FixedUpdate advance only while
 * the character is active and unpaused. Init stores the gameplay manager, finds the child animator
 * and subscribes to pause and round events, which are forwarded to virtual hooks; OnDestroy drops
 * those subscriptions. Flip keeps the facing vector in step with the animator.
 */
using UnityEngine;

public class CharacterEntity : Entity, IEnemyState, EventListener
{
	public bool isActive;
	public CharacterID characterID;
	public GamePlayManager gameplayManager;

	protected StateMachine stateMachine;
	protected AnimatorBase animator;

	protected bool isPaused;
	protected Vector3 direction = Vector3.right;

	public State CurrentState { get { return stateMachine.CurrentState; } }
	public StateMachine StateMachine { get { return stateMachine; } }
	public AnimatorBase AnimatorBase { get { return animator; } }
	public Vector3 Direction { get { return direction; } set { direction = value;} }

	protected virtual void Update ()
	{
		if (!isPaused && isActive) {
			// Subclasses assign the state machine; until they do, the entity just idles.
			if (stateMachine != null){
				stateMachine.UpdateStateMachine (Time.deltaTime);
			}
		}
	}

	protected virtual void FixedUpdate ()
	{
		if (!isPaused && isActive) {
			if (stateMachine != null){
				stateMachine.FixedUpdateStateMachine ();
			}
		}
	}

	protected virtual void OnDestroy ()
	{
		Eve.CancelListener (this, "CharacterEntity");
	}

	public virtual void Init(GamePlayManager gameplayManager)
	{
		this.gameplayManager = gameplayManager;

		// Inactive children are included, so a hidden animator is still found.
		animator = GetComponentInChildren<AnimatorBase> (true);

		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
		Eve.Listen<E_RoundState> (Round, this);
	}

	public override void OnAnimationTrigger(AnimationEvents aEvent)
	{
		// Animation events are passed to whichever state is current.
		stateMachine.CurrentState.OnAnimationTrigger (aEvent);
	}

	public virtual void CheckForFlip(float targetXPosition)
	{
		// An equal x leaves the facing unchanged; the character flips only when the target is on
		// the other side.
		if (targetXPosition > transform.position.x && direction == Vector3.left) 
		{
			Flip ();
		} else if (targetXPosition < transform.position.x && direction == Vector3.right) 
		{
			Flip ();
		}
	}

	/// <summary>
	/// Needs Init to have run first, since it calls the animator found there.
	/// </summary>
	public virtual void Flip()
	{
		if (direction == Vector3.right) {
			direction = Vector3.left;
		} else {
			direction = Vector3.right;
		}

		animator.Flip ();
	}
		
	/// <summary>
	/// EVENTS
	/// </summary>
	protected virtual void IntroStarted(){}
	protected virtual void GameStarted(){}
	protected virtual void GameEnemiesDied(){}
	protected virtual void PreComplete(){}
	protected virtual void GameCompleted(){}
	protected virtual void GameLost(){}

	protected virtual void GameIsPaused(bool paused, bool playerIsPaused)
	{
		// Stores the pause flag that gates the update loops and pauses the animation to match.
		isPaused = paused;
		animator.PauseAnimation (paused);
	}

	protected virtual void RessurectPlayer()
	{
		// Reactivates the entity and resumes animation after a player-resurrected round event.
		isActive = true;
		animator.PauseAnimation (false);
	}

	//EVENT LISTENERS
	private void PlayerRessurection(BaseEvent bEvent)
	{
		RessurectPlayer ();
	}

    private void GameIsPaused(BaseEvent bEvent)
	{
		E_GameIsPaused e = bEvent as E_GameIsPaused;
		GameIsPaused (e.PauseGame, e.PausePlayer);
	}

	private void Round(BaseEvent bEvent)
	{
		E_RoundState e = bEvent as E_RoundState;
		// Maps each round state to its hook; states not listed here are ignored.
		switch (e.State) {
		case RoundState.INTRO_STARTED: 
			IntroStarted ();
			break;
		case RoundState.GAME_STARTED: 
			GameStarted ();
			break;
		case RoundState.ALL_ENEMIES_DIED: 
			GameEnemiesDied ();
			break;
		case RoundState.PRE_COMPLETE:
			PreComplete ();
			break;
		case RoundState.GAME_COMPLETED: 
			GameCompleted ();
			break;
		case RoundState.GAME_LOST: 
			GameLost ();
			break;
		case RoundState.PLAYER_RESSURECTED: 
			RessurectPlayer ();
			break;
		}
	}
}
