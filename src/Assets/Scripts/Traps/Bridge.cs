/*
 * Runs a timed bridge trap. After ActivateBridge, the bridge counts down stayUpDuration while a
 * warning shows the time left. It then fires the Drop trigger, waits stayDownDuration, fires Raise
 * and stops until the next activation. Init must run first, because it fetches the Animator and
 * colliders and starts the drowning colliders off. Pause events freeze both the animator and the
 * countdown.
 */
using UnityEngine;

public class Bridge : MonoBehaviour, EventListener, IAddGameplayManager
{
	//Const 
	private const string bridgeDrop = "Drop";
	private const string bridgeRaise = "Raise";

	//Editor fields 
	public DrownCollider drownCollider;
	public WarningCountDown countDown;

	//Private fields
	private bool activateBridge;
	/// <summary>
	/// Counts down and is reloaded only at a state change, so after a full cycle it already holds
	/// stayUpDuration.
	/// </summary>
	private float timer;

	BridgeStates bridgeState;
	Animator animator;
	AnimatorStateInfo currentBaseState;

	/// <summary>
	/// Every Collider2D on this GameObject, enabled and disabled together with the drown collider.
	/// </summary>
	Collider2D[] limitColliders;

	public float stayDownDuration = 3;

	public float stayUpDuration = 5;

	public bool IsBridgeActive {
		get {
			return activateBridge;
		}
	}

	void Update ()
	{
		if (!GamePlayManager.GameIsPaused && activateBridge) {
			timer -= Time.deltaTime;
			switch (bridgeState) {
			case BridgeStates.WaitUp:
				countDown.UpdateTimer (timer);
				if (timer < 0) {
					bridgeState = BridgeStates.WaitDown;
					animator.SetTrigger (bridgeDrop);
					timer = stayDownDuration;
					countDown.DeactivateAnim ();
				}
				break;
			case BridgeStates.WaitDown:
				if (timer < 0) {
					bridgeState = BridgeStates.WaitUp;
					animator.SetTrigger (bridgeRaise);
					timer = stayUpDuration;
					// Clearing the flag limits each activation to one drop-and-raise cycle; the
					// state is back at WaitUp for the next one.
					activateBridge = false;
				}
				break;
			}
		}
	}

	void OnDestroy ()
	{
		// Removes this object's Eve listeners so events no longer reach a destroyed bridge.
		Eve.CancelListener (this, "Bridge");
	}

	public void Init (GamePlayManager gameplayManager)
	{
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
		animator = GetComponent<Animator> ();
		limitColliders = GetComponents<Collider2D> ();
		drownCollider.Init (gameplayManager);
		timer = stayUpDuration;
		// The bridge starts with both the drown collider and its own colliders off.
		DisableDrownCollider ();
	}

	public void ActivateBridge ()
	{
		activateBridge = true;
		countDown.ActivateAnim (false, WarningSignPosition.BOTTOM_RIGHT);
	}

	public void EnableDrownCollider ()
	{
		drownCollider.ActivateCollider (true);
		foreach (Collider2D col in limitColliders) {
			col.enabled = true;
		}
	}

	public void DisableDrownCollider ()
	{
		drownCollider.ActivateCollider (false);
		foreach (Collider2D col in limitColliders) {
			col.enabled = false;
		}
	}

	#region EVENTS

	void GameIsPaused (BaseEvent bEvent)
	{
		E_GameIsPaused paused = bEvent as E_GameIsPaused;
		if (animator != null) {
			if (paused.PauseGame) {
				animator.speed = 0;
			} else {
				animator.speed = 1.0f;
			}

		}
		countDown.Pause (paused.PauseGame);
	}

	#endregion

	private enum BridgeStates
	{
		WaitUp,
		WaitDown
	}
}
