/*
 * Timed continue pop-up. Start records the start time and animates in. Update drains fillBar from
 * 1 to 0 over retryTime seconds; on expiry it animates out and then calls PopupTimedOut, which
 * logs the timeout, closes the pop-up and loads the Game Over Panel. WatchVideo stops the
 * countdown and checks for internet. With a connection, it shows a rewarded ad whose success runs
 * Retry and whose failure loads Game Over. Without a connection, it loads Game Over plus an
 * internet error pop-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryPopup : PopUp 
{
	public float retryTime = 5f;
	public Image fillBar;
	public PopUpAnimation popUpAnimation;

	private float startTime;
	private float pauseTime;
	private bool isActive;

	void Start ()
	{
		startTime = Time.time;
		isActive = true;
		popUpAnimation.AnimationIn();
	}
	
	void Update () 
	{
		if(isActive)
		{
			if(Time.time - startTime < retryTime)
			{
			// Example: with retryTime 5 and 2 seconds elapsed, t is 0.4, so the fill is 0.6.
			fillBar.fillAmount = Mathf.Lerp(1, 0, (Time.time - startTime) / retryTime);
			}
			else
			{
				// Clearing isActive first makes the out-animation start only once.
				isActive = false;
				popUpAnimation.AnimationOut(PopupTimedOut);
			}
		}
	}

	/// <summary>
	/// Handles the Yes branch of retry or stay dead screen
	/// </summary>
	public void WatchVideo()
	{
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.CONTINUE_REWARDED);

		InternetCheck.CheckForInternet(
			//Internet present
			() =>
			{
				PrefabMonoSingleton<GameManager>.Instance.adsManager
					.Failure( () => { MonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel"); } )
					.ShowAD(AdsConfig.zones.CONTINUE_REWARDED)
					.Success(Retry);
			},
			//No internet
			() =>
			{
				MonoSingleton<PanelManager>.Instance.LoadPanel("Game Over Panel");
				MonoSingleton<PopUpManager>.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty, null, null);
			}
			);

		// Stops the countdown, so the timeout path cannot begin while the ad flow runs.
		isActive = false;
	}

	public override void Close()
	{
		popUpAnimation.AnimationOut(ClosePopUp);
		base.Close();
	}

	void Retry()
	{
		// Closes the pop-up, resurrects the player, unpauses and records the rewarded view, in
		// that order.
		popupManager.ClosePopUp();
		Eve.TriggerEvent(new E_RoundState(RoundState.PLAYER_RESSURECTED));
		Eve.TriggerEvent(new E_GameIsPaused(false, false));
		gameManager.gameLoader.VideoWatched("continue_rewarded");

		// Only reports the video when a user handler exists.
		if (gameManager.amazonManager.userHandler != null)
		{
			gameManager.amazonManager.userHandler.UpdateADRewardedVideos("continue_rewarded");
		}
	}

	private void LoadGameOverPanel()
	{
		gameManager.views.panelManager.LoadPanel("Game Over Panel");
	}

	private void PopupTimedOut()
	{
		EventBuilder.Build(AdCategories.IS.CONTINUE_POPUP, AdActions.IS.TIME_OUT);
		ClosePopUp();
	}

	private void ClosePopUp()
	{
		popupManager.ClosePopUp();
		gameManager.views.panelManager.LoadPanel("Game Over Panel");
	}

	/// <summary>
	/// Excludes paused time from the countdown by shifting startTime.
	/// </summary>
	private void GameIsPaused(BaseEvent bEvent)
	{
		E_GameIsPaused pause = bEvent as E_GameIsPaused;

		if(pause.PauseGame)
		{
			pauseTime = Time.time;
		}
		else
		{
			// Example: paused at 10 and resumed at 13, startTime moves 3 seconds later, so elapsed
			// time skips the pause.
			startTime += Time.time - pauseTime;
		}
	}
}
