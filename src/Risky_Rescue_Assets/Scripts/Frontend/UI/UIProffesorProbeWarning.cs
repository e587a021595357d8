/*
 * Runs a countdown warning for an incoming probe. ActivateWarning arms it with a delay, and Update
 * counts the timer down only while the game is not paused. When less than 2 seconds remain, the
 * sign is placed once and its arrow animation starts; after that it follows the camera edge and
 * shows the time left every frame. When the timer passes zero the sign is deactivated, the timer
 * is reloaded with the delay, and the warning stays idle until ActivateWarning is called again. A
 * pause event freezes the sign's animator.
 */
using UnityEngine;

public enum WarningSignPosition {
	BOTTOM_LEFT,
	BOTTOM_RIGHT,
	TOP_LEFT,
	TOP_RIGHT
}

public class UIProffesorProbeWarning : MonoBehaviour, EventListener {

	public float offset;
	public float offsetY;
	public WarningCountDown warning;
	public Transform probe;
	public bool followPlayer;

	bool warningIsActive;
	bool showTimer;
	float timer;
	float delay;
	Vector3 position;
	WarningSignPosition warningSignPosition;
	CameraFollow cameraFollow;
	Transform playerTransform;

	void Awake () {
		Eve.Listen<E_GameIsPaused> (GameIsPaused, this);
	}

	void Update () {
		if (!GamePlayManager.GameIsPaused) {
			if (warningIsActive) {
				timer -= Time.deltaTime;
				// The 2-second window is when the sign becomes visible. For a delay of 5 s, the
				// sign appears and starts tracking after about 3 s.
				if (timer < 2.0f) {
					if (!showTimer) {
						RePositionWarning ();
						showTimer = true;
					}
					MoveWarning (timer);
				}
				if (timer < 0) {
					warning.DeactivateAnim ();
					warningIsActive = false;
					showTimer = false;
					timer = delay;
				}
			}
		}
	}

	void OnDestroy(){
		Eve.CancelListener(this, "UIProffesorProbeWarning");
	}

	/// <summary>
	/// Must be called before a warning reaches its last 2 seconds, because MoveWarning and
	/// RePositionWarning read cameraFollow and playerTransform.
	/// </summary>
	public void Init(CameraFollow cameraFollow, Transform playerTransform) {
		this.cameraFollow = cameraFollow;
		this.playerTransform = playerTransform;
	}

	public void ActivateWarning (WarningSignPosition Warning, float Delay) {
		warningSignPosition = Warning;
		// The sign's current position is the starting point. For the TOP_ sides, which neither
		// switch handles, x keeps this value.
		position = warning.transform.position;
		warningIsActive = true;
		timer = delay = Delay;
	}

	/// <summary>
	/// For BOTTOM_LEFT and BOTTOM_RIGHT, x sits offset units inside the camera's left or right
	/// limit. y follows either the probe, raised by offsetY, or the player.
	/// </summary>
	void MoveWarning (float timer) {
		switch (warningSignPosition) {
		case WarningSignPosition.BOTTOM_LEFT:
			position.x = cameraFollow.Min.x + offset;
			break;
		case WarningSignPosition.BOTTOM_RIGHT:
			position.x = cameraFollow.Max.x - offset;
			break;
		}

		if (!followPlayer) {
			position.y = probe.position.y + offsetY;
		} else {
			position.y = playerTransform.position.y;
		}

		warning.transform.position = position;

		warning.UpdateTimer (timer);
	}

	void RePositionWarning () {
		switch (warningSignPosition) {
		case WarningSignPosition.BOTTOM_LEFT:
			position.x = cameraFollow.Max.x - offset;
			position.y = probe.position.y;
			warning.transform.position = position;			
			break;
		case WarningSignPosition.BOTTOM_RIGHT:
			position.x = cameraFollow.Max.x - offset;
			position.y = probe.position.y;
			warning.transform.position = position;
			break;
		}		
		warning.ActivateAnim (true, warningSignPosition);

	}

	public void GameIsPaused (BaseEvent bEvent) {
		E_GameIsPaused e = bEvent as E_GameIsPaused;
		warning.Pause (e.PauseGame);
	}
}
