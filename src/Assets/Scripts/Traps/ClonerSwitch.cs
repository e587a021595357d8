/*
 * Arms the cloner trap when a collider tagged Boss enters the trigger. Arming swaps the sprite,
 * sets the cloner's Activate bool, shows a countdown and enables the interaction area. While armed
 * during an active round, the timer counts down WaitDelay; at zero, the cloner opens and spawns an
 * enemy. A player who interacts in range first disarms it instead. Round events set isActive, so
 * the countdown runs only between GAME_STARTED and GAME_COMPLETED or GAME_LOST.
 */
using UnityEngine;

public class ClonerSwitch : MonoBehaviour, EventListener, IAddGameplayManager
{
	public Sprite switchOff;
	public Cloner cloner;
	public WarningCountDown uiSwitch;
	public SpriteRenderer spriteRenderer;
	public float WaitDelay = 5;

	public GameObject interactableArea;

	private bool enablePlayerTrigger;
	private bool isActive;

	private Sprite switchOn;

	private float timer;

	void Awake ()
	{
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
		Eve.Listen<E_RoundState> (Round, this);
		switchOn = spriteRenderer.sprite;
	}

	void Start ()
	{
		if (interactableArea != null) {
			interactableArea.SetActive (false);
		}
		// Overwrites the sprite captured in Awake with the one present at Start.
		switchOn = spriteRenderer.sprite;
		timer = WaitDelay;
	}

	void Update ()
	{
		if (!GamePlayManager.GameIsPaused && isActive && enablePlayerTrigger) {
			timer -= Time.deltaTime;
			uiSwitch.UpdateTimer (timer);
			if (timer < 0) {
				// Clearing the flag stops the countdown and blocks player interaction; the
				// cloner's spawn then calls DeactivateSwitch, which resets the sprite and timer.
				enablePlayerTrigger = false;
				cloner.ActivateTrap ();
				timer = WaitDelay;
			}
		}
	}

	void OnDestroy ()
	{
		Eve.CancelListener (this, "ClonerSwitch");
	}

	protected void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Boss") {
			ActivateSwitch ();
		} 
	}

	protected void OnTriggerStay2D (Collider2D other)
	{
		if (!GamePlayManager.GameIsPaused && enablePlayerTrigger) {
			if (other.tag == "InteractiveCollider") {
				Player player = other.GetComponentInParent<Player> ();
				// The player must pass AIHelper.CheckYAxis with a tolerance of 2.5 and must report
				// CanInteract.
				if (player != null && AIHelper.CheckYAxis (this.transform.position, player.transform.position, 2.5f) && player.CanInteract) {
					OnStayAction ();
					player.PlayerInteracted ();
				}
			}
		}
	}

	public void Init (GamePlayManager gameplayerManager)
	{
		cloner.Init (gameplayerManager);
	}

	public void ActivateSwitch ()
	{
		enablePlayerTrigger = true;
		spriteRenderer.sprite = switchOff;
		cloner.PlayAnimation (Cloner.activateCloner, true);
		uiSwitch.ActivateAnim (false, WarningSignPosition.BOTTOM_RIGHT);
		if (interactableArea != null) {
			interactableArea.SetActive (true);
		}
	}

	public void DeactivateSwitch ()
	{
		enablePlayerTrigger = false;
		spriteRenderer.sprite = switchOn;
		cloner.PlayAnimation (Cloner.activateCloner, false);
		uiSwitch.DeactivateAnim ();
		// Reloading the timer means the next arming starts a full WaitDelay countdown.
		timer = WaitDelay;
		if (interactableArea != null) {
			interactableArea.SetActive (false);
		}
	}

	#region EVENTS

	private void GameIsPaused (BaseEvent bEvent)
	{
		E_GameIsPaused paused = bEvent as E_GameIsPaused;
		cloner.GameIsPaused (paused.PauseGame);
		uiSwitch.Pause (paused.PauseGame);
	}

	private void Round (BaseEvent bEvent)
	{
		E_RoundState state = bEvent as E_RoundState;
		switch (state.State) {
		case RoundState.GAME_STARTED:
			isActive = true;
			break;
		case RoundState.GAME_COMPLETED:
		case RoundState.GAME_LOST:
			isActive = false;
			break;
		}
	}

	/// <summary>
	/// Virtual, so a subclass can change what a player's interaction does.
	/// </summary>
	protected virtual void OnStayAction ()
	{
		DeactivateSwitch ();
		cloner.PlayAnimation (Cloner.activateCloner, false);
	}

	#endregion
}
