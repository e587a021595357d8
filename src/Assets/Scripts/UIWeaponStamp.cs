/*
 * Plays the stamping of a newly earned weapon into the collection book. Open subscribes to the
 * collection, card, smoke and page events, hands the weapon name from parameter 0 to the
 * collection and turns paging off. When the collection finishes setup, the view jumps to the
 * weapon's page and the big card plays toward its slot. The card's completion event is answered in
 * turn by a shake and then by the stamp itself (sound, smoke, slot selection). Paging comes back
 * only after the shake, and the back button either closes the panel or loads the panel named in
 * parameter 1.
 */
using UnityEngine;
using System.Collections;

public class UIWeaponStamp : GameplayPanel
{
	// -----------------------------------
	// Fields
	// -----------------------------------
	public PageAnimator pageAnimator;
	public WeaponCollectionStamp collection;
	public WeaponCollectionStampSmoke smokeAnimation;
	public WeaponCollectionStampBigCard cardAnimation;
	public AudioPrefab stampAudioPrefab;

	/// <summary>
	/// Page and slot of the stamped weapon, filled when the collection reports setup complete;
	/// later steps read its slot.
	/// </summary>
	private WeaponCollectionPosition colPositionData;

	// -----------------------------------
	// Methods
	// -----------------------------------
	public override void Open(string panelName, params object[] parameters)
	{
		base.Open(panelName, parameters);
		pageAnimator.Init();
		cardAnimation.OnAnimationComplete += OnBigCardAnimationComplete;
		smokeAnimation.OnAnimationComplete += OnSmokeAnimationComplete;
		pageAnimator.OnAnimationStart += UserChangePage;
		collection.OnSetupComplete += GetCollectionPosition;
		collection.desiredWeaponName = (string)Parameters[0];
		collection.Init(gameManager);
		// Paging stays off until DoShake finishes.
		pageAnimator.isActive = false;
	}

	public override void Close()
	{
		base.Close();
		collection.OnSetupComplete -= GetCollectionPosition;
		cardAnimation.OnAnimationComplete -= OnBigCardAnimationComplete;
		smokeAnimation.OnAnimationComplete -= OnSmokeAnimationComplete;
	}

	public void OnBackButtonPress()
	{
		string desiredPanel = null;

		// Parameter 1 is used only when it is present and is a string; otherwise the panel simply
		// closes.
		if(Parameters.Length >= 2)
		{
			object obj = Parameters[1];
			if(obj.GetType() == typeof(string))
			{
				desiredPanel = (string) obj;
			}
		}

		if(desiredPanel == null)
		{
			gameManager.views.panelManager.ClosePanel();
		}
		else
		{
			gameManager.views.panelManager.LoadPanel(desiredPanel);
		}
	}

	// ------------------------------------
	// Private Methods
	// ------------------------------------
	void GetCollectionPosition()
	{
		colPositionData = collection.desiredWeaponCollectionPositionData;
		// Moves to the weapon's page before the card is shown.
		pageAnimator.MoveToPage(colPositionData.page);
		StartCoroutine(ShowBigCard());
	}

	void OnBigCardAnimationCompletePostAction()
	{
		gameManager.soundManager.PlayFXSound(stampAudioPrefab, false);
		// The smoke starts at the slot's position; when it finishes, OnSmokeAnimationComplete
		// calls SetUnlocked(false) on the slot.
		smokeAnimation.Play(colPositionData.slot.transform.position);
		colPositionData.slot.SelectWeapon();
		// Swaps back so the next completion triggers the shake again.
		cardAnimation.OnAnimationComplete -= OnBigCardAnimationCompletePostAction;
		cardAnimation.OnAnimationComplete += OnBigCardAnimationComplete;
	}

	void OnBigCardAnimationComplete()
	{
		MiniShake();
		// Hands the next completion to OnBigCardAnimationCompletePostAction; because delegates are
		// immutable, the swap applies to later raises and not to the one in progress.
		cardAnimation.OnAnimationComplete += OnBigCardAnimationCompletePostAction;
		cardAnimation.OnAnimationComplete -= OnBigCardAnimationComplete;
	}

	void UserChangePage()
	{
		// Any page change started by the user hides the card; the handler removes itself, so it
		// runs once per subscription.
		cardAnimation.gameObject.SetActive(false);
		pageAnimator.OnAnimationStart -= UserChangePage;
	}

	void OnSmokeAnimationComplete()
	{
		colPositionData.slot.SetUnlocked(false);
	}

	void MiniShake()
	{
		StartCoroutine(DoShake());
	}

	IEnumerator DoShake()
	{
		// Five steps 0.05 s apart move the collection by +1x, −2x, +1x+1y, −2y and +1y, which add
		// up to no offset; the two-argument Vector3 sets z to 0.
		yield return new WaitForSeconds(0.05f);
		collection.transform.position = new Vector3(
			collection.transform.position.x + 1.0f,
			collection.transform.position.y
		);
		yield return new WaitForSeconds(0.05f);
		collection.transform.position = new Vector3(
			collection.transform.position.x - 2.0f,
			collection.transform.position.y
		);
		yield return new WaitForSeconds(0.05f);
		collection.transform.position = new Vector3(
			collection.transform.position.x + 1.0f,
			collection.transform.position.y + 1.0f
		);
		yield return new WaitForSeconds(0.05f);
		collection.transform.position = new Vector3(
			collection.transform.position.x,
			collection.transform.position.y - 2.0f
		);
		yield return new WaitForSeconds(0.05f);
		collection.transform.position = new Vector3(
			collection.transform.position.x,
			collection.transform.position.y + 1.0f
		);
		pageAnimator.isActive = true;
	}

	IEnumerator ShowBigCard()
	{
		// After a short wait, the slot is marked unlocked and the card animation plays the weapon
		// from parameter 0 toward the slot's transform.
		yield return new WaitForSeconds(0.1f);
		colPositionData.slot.SetUnlocked(true);
		cardAnimation.Play((string)Parameters[0], colPositionData.slot.transform);
	}
}
