/*
 * Runs a fountain hazard that, while isActive, cycles between an inactive wait and an active phase
 * with random lengths between minDelay and maxDelay. In the last inactiveTime seconds of a wait it
 * shows a countdown warning, then fires the Play trigger. Separately, any player or enemy collider
 * that stays in its trigger is hit for _damageValue every damageRate seconds. Pause and round
 * events freeze its animator and warning and stop or restart the cycle.
 */
using UnityEngine;

public class SewerFountain : MonoBehaviour, ICanDamage, EventListener {

	const string play = "Play";
	const string flow = "Flow";

	/// <summary>
	/// Set by the controller through ActivateFountain. While it is false, Update leaves the timer
	/// and state unchanged.
	/// </summary>
	public bool isActive;

    public CanDamageID.ID _ownerId = CanDamageID.ID.UNIDENTIFIED;
    public DamageType _damageType;
	public float damageRate = 1f;

	public float minDelay = 4f;
	public float maxDelay = 8f;
	public float inactiveTime = 4f;

	public WarningCountDown warning;

    public float _damageValue = 5f;

    public DamageType DamageType {
        get {
            return _damageType;
        }
    }

    public CanDamageID.ID ownerId {
        get {
            return _ownerId;
        }
    }

    public float DamageValue {
        get {
            return _damageValue;
        }
    }

	enum FountainState
	{
		ACTIVE,
		INACTIVE
	}

	/// <summary>
	/// Keeps the warning from being restarted on every frame of the countdown.
	/// </summary>
	bool isCountDownAnimationActive;
	float timer;

	FountainState fountainState = FountainState.INACTIVE;


	float startTime;

	Collider2D myCollider;
	Animator animator;

	void Awake ()
	{
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
		Eve.Listen<E_RoundState> (Round, this);

		myCollider = GetComponent<Collider2D> ();
		animator = GetComponent<Animator> ();
	}

	void Start ()
	{
		// The first wait is random between minDelay and maxDelay, which is 4 to 8 s with the
		// defaults.
		timer = Random.Range (minDelay, maxDelay);
	}

	void Update ()
	{
		if (!GamePlayManager.GameIsPaused && isActive) {
			timer -= Time.deltaTime;

			switch (fountainState) {
			case FountainState.INACTIVE:
				{
					// With inactiveTime = 4 and a 6.5 s wait, the warning appears after 2.5 s and
					// counts down the last 4 s. A wait shorter than inactiveTime shows the warning
					// from the start.
					if (timer < inactiveTime) {

						if (!isCountDownAnimationActive) {
							warning.ActivateAnim (false, WarningSignPosition.BOTTOM_RIGHT);
							isCountDownAnimationActive = true;
						}

						warning.UpdateTimer (timer);
					}

					// At zero the fountain plays, draws a new random length for the active phase
					// and clears the warning.
					if (timer < 0) {
						animator.SetTrigger (play);
						timer = Random.Range (minDelay, maxDelay);
						fountainState = FountainState.ACTIVE;
						warning.DeactivateAnim ();
						isCountDownAnimationActive = false;
					}
                
					break;
				}
			case FountainState.ACTIVE:
				{
					// When the active phase's random length runs out, a fresh random wait begins.
					if (timer < 0) {
						timer = Random.Range (minDelay, maxDelay);
						fountainState = FountainState.INACTIVE;
					}
					break;
				}
            
			}
		}

	}


	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("Player")) {
			// Only a player's entry sets startTime, and every collider in the trigger shares that
			// one value.
			startTime = Time.time;
		}
	}	

	void OnTriggerStay2D (Collider2D other)
	{
		if (other.CompareTag ("Player") || other.CompareTag ("Enemy")) {
			// With damageRate = 1, a player who enters at 5 s takes the first hit at 6 s. A hit on
			// any collider resets the wait for all of them.
			if (Time.time - startTime >= damageRate) {
				IDamageable iDamageable = other.GetComponent (typeof(IDamageable)) as IDamageable;

				if (iDamageable != null) {
					iDamageable.OnHit (_ownerId, _damageValue, _damageType, 0f, null);
					startTime = Time.time;
				}
			}
		}
	}

	public void ActivateFountain ()
	{
		isActive = true;	
	}

	public void DeactiveFountain ()
	{
        isActive = false;
	}

	/// <summary>
	/// Turning flow on fires Play and sets the Flow bool. Turning it off only clears the bool.
	/// </summary>
	public void FlowOn (bool state)
	{
		if (state) {
			animator.SetTrigger (play);
		}

		animator.SetBool (flow, state);
	}

	void ActivateCollider ()
	{
		myCollider.enabled = true;
	}

	void DeactivateCollider ()
	{
		myCollider.enabled = false;
	}


	void GameIsPaused (BaseEvent bEvent)
    {
        E_GameIsPaused e = bEvent as E_GameIsPaused;

		if (animator != null) {
			if (e.PauseGame) {
				animator.speed = 0f;
			} else {
				animator.speed = 1f;
			}
		}

        warning.Pause (e.PauseGame);
    }

	void Round (BaseEvent bEvent)
	{
		E_RoundState e = bEvent as E_RoundState;

		switch (e.State) {
		case RoundState.GAME_STARTED:
            
			break;
            
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST:
			// A round end or loss stops the cycle and freezes the warning. A player death restarts
			// the cycle, even for a fountain that was not active before.
			isActive = false;
            
			warning.Pause (true);
			break;
            
		case RoundState.PLAYER_DIED:
			isActive = true;
            
			warning.Pause (false);
			break;
		}


	}
}
