/*
 * Game-over panel that hides the home button until the lab tutorial has been shown, initialises
 * the legendary-weapon view and HCSystem, then plays the pop-up animation and each animator's
 * entry. Retry first spends energy or warns. Both Retry and Home then request an ad, registering
 * the same exit method as the failure callback and as the DoAfter callback. Both exits end in
 * doExit, which closes the panel, hides HCSystem, logs a game-over event and loads a scene.
 */
using UnityEngine;
using System;

public class UIGameOver : GameplayPanel, IHaveSimpleAnimation
{
	public PopUpAnimation popUpAnimation;
	public SimpleObjectAnimator[] AnimationObjects;
	public GameObject homebutton;
	public GameOverLegendaryWeapon legendaryWeapon;

	/// <summary>
	/// Interface property that PlayEntryAnimation iterates; it stays null until Open copies the
	/// inspector array into it.
	/// </summary>
	public SimpleObjectAnimator[] animationObjects
	{
		get;
		set;
	}

	public override void Open(string panelName, params object[] parameters)
	{
		base.Open(panelName, parameters);
		if (!gameManager.tutorialLoader.TutorialData.hasShowedLabTutorial)
		{
			homebutton.SetActive(false);
		}
		legendaryWeapon.Init(gameManager);
		HCSystem.Init();
		HCSystem.Show();
		animationObjects = AnimationObjects;
		popUpAnimation.AnimationIn();
		PlayEntryAnimation();
	}

	public override void Close()
	{
		base.Close();
		HCSystem.Hide();
	}

	/// <summary>
	/// Called by UI Event
	/// </summary>
	public void Retry()
	{
		// If SpendOrWarn returns false, no ad is shown and no scene is loaded.
		if (!EnergySystemManager.SpendOrWarn(true))
		{
			return;
		}
		gameManager.adsManager
			.Failure(new Action(RetryExit))
			.ShowAD(AdsConfig.zones.GAMEOVER_RETRY)
			.DoAfter(new Action(RetryExit));
	}

	/// <summary>
	/// Called by UI Event
	/// </summary>
	public void Home()
	{
		gameManager.adsManager
			.Failure(new Action(HomeExit))
			.ShowAD(AdsConfig.zones.GAMEOVER_HOME)
			.DoAfter(new Action(HomeExit));
	}

	private void RetryExit()
	{
		// Reloads whichever scene is currently active, which restarts the round.
		doExit(LoadingManager.ActiveScene, AdActions.IS.RETRY);
	}

	private void HomeExit()
	{
		doExit("Main Menu", AdActions.IS.HOME);
	}

	private void doExit(string sceneToLoad, AdActions.IS actionType)
	{
		gameManager.views.panelManager.ClosePanel();
		HCSystem.Hide();
		EventBuilder.Build(AnalyticsHelper.GetGameOverCategory(), actionType, AdLabels.IS.ROUND, AdValues.IS.DEFAULT, null);
		LoadingManager.LoadScene(sceneToLoad);
	}

	public void OnEntryAnimationComplete(GameObject objectRef)
	{
	}

	public void OnExitAnimationComplete(GameObject objectRef)
	{
	}

	public void PlayEntryAnimation()
	{
		// Each animator starts its entry with a 0.25 second delay.
		foreach (SimpleObjectAnimator anim in animationObjects)
		{
			anim.PlayEntryAnimation(0.25f);
		}
	}

	public void PlayExitAnimation()
	{
	}
}
