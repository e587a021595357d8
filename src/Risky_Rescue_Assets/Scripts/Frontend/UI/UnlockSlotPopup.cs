/*
 * Popup that unlocks a weapon slot in one of two ways. Paying currency unlocks it through
 * UnlockSuccess. Watching a rewarded video gives a temporary unlock through RewardPlayer. Both
 * paths save state, send E_SlotUnlock and update the online user data when a user handler exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UnlockSlotPopup : PopUp {
	public Text costText;
	public GameObject watchVideo;

	public PopUpAnimation popUpAnimation;

	int cost;

	/// <summary>
	/// The cost is read from the remote configuration here and then displayed by Render.
	/// </summary>
	void Start () {
		cost = gameManager.amazonManager.configHandler.Configuration.unlock_Slot_Cost;
		popUpAnimation.AnimationIn ();
		Render ();
	}

	/// <summary>
	/// The video button is shown only when the rewarded ad zone has an ad ready.
	/// </summary>
	protected void OnEnable () {
		EventBuilder.Build (AnalyticsHelper.GetChickenPopupScreen ());

		if (PrefabMonoSingleton<GameManager>.Instance.adsManager.IsZoneAvailable (AdsConfig.zones.WEP_SLOT_UNLOCK_REWAREDED)) {
			watchVideo.SetActive (true);
		} else {
			watchVideo.SetActive (false);
		}
	}

	public void WatchVideo () {
		gameManager.soundManager.PlayFXSound (UIAudio.General);

		// Availability is checked again at tap time. The ad is shown only if an internet check
		// passes; otherwise the internet error popup is loaded.
		if(gameManager.adsManager.IsZoneAvailable (AdsConfig.zones.WEP_SLOT_UNLOCK_REWAREDED)) {

			InternetCheck.CheckForInternet(()=>{
				AnalyticsHelper.WeaponSlotUnlock(AdActions.IS.WEAPON_SLOT_UNLOCK_REWARDED);
				gameManager.adsManager.ShowAD(AdsConfig.zones.WEP_SLOT_UNLOCK_REWAREDED).Success(RewardPlayer);
				},()=>{popupManager.LoadPopUp("Internet Error Popup");}
			);
		}
	}

	public void UnlockSlot () {
		gameManager.soundManager.PlayFXSound (UIAudio.Buy);
		// UnlockSuccess runs only if the spend goes through.
		HCSystem.TrySpendHC (cost, "Slot Unlock", UnlockSuccess);
	}

	public override void Close () {
		// Starts the out-animation, which closes the popup through ClosePopUp when it ends.
		popUpAnimation.AnimationOut (ClosePopUp);
		base.Close();
	}

	void Render () {
		costText.text = cost.ToString ();
	}

	void ClosePopUp () {
		popupManager.ClosePopUp ();
	}

	void UnlockSuccess () {
		gameManager.gameLoader.SaveUnlockSlotState();
		// The event flag is true on this paid path and false on the video path in RewardPlayer.
		Eve.TriggerEvent (new E_SlotUnlock (true));
		AnalyticsHelper.WeaponSlotUnlock(AdActions.IS.WEAPON_SLOT_SPEND, new Dictionary<string, object>(){
			{"currency", cost.ToString()}
		});

		if (gameManager.amazonManager.userHandler != null) {
			gameManager.amazonManager.userHandler.SaveUserDataOnline ();
		}
	}

	void RewardPlayer () {
		gameManager.gameLoader.VideoWatched ("wep_slot_unlock_rewarded");
		gameManager.missionsLoader.CheckIfMissionIsCompleted ("A8");
		// The video path sets only this temporary flag, while the paid path saves the slot state
		// through the game loader.
		gameManager.inventory.slotIsTemporaryUnlocked = true;
		AnalyticsHelper.WeaponSlotUnlock (AdActions.IS.SUCCESS);
		Eve.TriggerEvent (new E_SlotUnlock (false));
		popupManager.ClosePopUp ();

		if (gameManager.amazonManager.userHandler != null) {
			gameManager.amazonManager.userHandler.UpdateADRewardedVideos ("wep_slot_unlock_rewarded");
		}
	}
}
