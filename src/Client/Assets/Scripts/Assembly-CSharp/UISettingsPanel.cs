/*
 * Runs the settings panel: a Google Play login toggle, support and back navigation, a Facebook
 * button, and entry and exit animations. Init copies the inspector animator array into the
 * animationObjects property and plays the entry animation. RequestExitView plays the exit
 * animation, and the first exit-complete callback loads the Pause Panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingsPanel : MainMenuPanel, IHaveSimpleAnimation
{
	const string login = "Login";
	const string logout = "Logout";
	public Button googlePlayButton;
	public Text googlePlayText;
	public Button supportButton;
	public SettingsFacebookButton facebookButton;
	/// <summary>
	/// Inspector list of animators; it reaches the animationObjects property only when it has at
	/// least one entry.
	/// </summary>
	public SimpleObjectAnimator[] AnimationObjects;
	private bool hasExited;

	public SimpleObjectAnimator[] animationObjects { get; set; }

	public override void Init(MainMenuManager mainMenuManager)
	{
		base.Init(mainMenuManager);
		googlePlayButton.gameObject.SetActive(true);
		if (AnimationObjects.Length > 0)
		{
			animationObjects = AnimationObjects;
			PlayEntryAnimation();
		}

		facebookButton.Init(mainMenuManager.GameManager);
	}

	public override void Open(params object[] param)
	{
		base.Open(param);
		if (googlePlayText == null)
		{
			// With no label assigned, Open returns before the Facebook button is opened as well.
			return;
		}
		if (PlatformsSystem.isSignedIn)
		{
			googlePlayText.text = logout;
		}
		else
		{
			googlePlayText.text = login;
		}

		facebookButton.Open();
	}

	public void GooglePlay()
	{
		// Login or logout runs only when the internet check succeeds; otherwise an error popup
		// shows.
		InternetCheck.CheckForInternet(LoginToGooglePlay, NoInternet);
	}

	public void OpenSupportPanel()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SUPPORT, TransitionID.NONE);
	}

	public void BackButton()
	{
		mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.NONE, TransitionID.NONE);
	}

	void NoInternet()
	{
		PopUpManager.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
	}

	private void LoginToGooglePlay()
	{
		if (googlePlayText == null)
		{
			return;

		}

		if (PlatformsSystem.isSignedIn)
		{
			EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.GOOGLE_PLAY_LOGOUT, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT, null);
			PlatformsSystem.Logout();
			googlePlayText.text = login;
		}
		else
		{
			PlatformsSystem.Login(AdCategories.IS.SETTINGS_MM);
			EventBuilder.Build(AdCategories.IS.SETTINGS_MM, AdActions.IS.GOOGLE_PLAY_LOGIN, AdLabels.IS.LOGIN, AdValues.IS.DEFAULT, null);
			// The label flips right after Login is called, not from its result.
			googlePlayText.text = logout;
		}
	}

	public void RequestExitView()
	{
		// Reset so the next round of exit callbacks loads the Pause Panel once.
		hasExited = false;
		PlayExitAnimation();
	}

	public void OnEntryAnimationComplete(GameObject objectRef)
	{
		//Not used
	}

	public void OnExitAnimationComplete(GameObject objectRef)
	{
		// Every animator reports completion; only the first report loads the Pause Panel.
		if (!hasExited)
		{
			PanelManager.Instance.LoadPanel("Pause Panel");
			hasExited = true;
		}

	}

	public void PlayEntryAnimation()
	{
		foreach (var item in animationObjects)
		{
			item.PlayEntryAnimation(0.1f);
		}
	}

	public void PlayExitAnimation()
	{
		foreach (var item in animationObjects)
		{
			item.PlayExitAnimation(0f);
		}
	}



}
