/*
 * Runs the title screen: it sets up the platform, sound and social buttons, and decides where the
 * player goes after start. Awake shows the leaderboard and achievement buttons only when signed
 * in, and the sign-in button only when not. Init must run before StartGame or the sound toggles,
 * since they use the stored GameManager. StartGame plays the exit animations; after one second
 * DoStart loads the first tutorial, the lab tutorial round, the daily bonus wheel or the main
 * menu, in that order of priority.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UITitleScreenPanel : MonoBehaviour
{

	public Button googleButton;
	public Button gameCenterButton;
	public Button sfxButton;
	public Button musicButton;
	public GameObject googleLeaderboardButton;
	public GameObject googleAchievementsButton;
	public Animator startButtonAnimator;
	public DailyBonusWheel dailyBonus;
	public GameObject facebookButton;
	public GameObject twitterButton;
	public Animator titleAnimator;


	private GameManager gameManager;

	private void Awake()
	{
		if (!PlatformsSystem.isSignedIn)
		{
			googleLeaderboardButton.SetActive(false);
			googleAchievementsButton.SetActive(false);
		}
		else
		{
			googleButton.gameObject.SetActive(false);

		}
		// The Game Center button is hidden regardless of sign-in state.
		gameCenterButton.gameObject.SetActive(false);
	}

	void Start()
	{
		EventBuilder.Build(ScreenNames.IS.TITLE_SCREEN);
	}

	public void Init(GameManager gameManager)
	{
		this.gameManager = gameManager;
		dailyBonus.Init(gameManager);

	}

	public void ActivatePanel()
	{
		gameObject.SetActive(true);
	}

	public void StartGame()
	{
		EventBuilder.Build(AdCategories.IS.TITLE_SCREEN, AdActions.IS.START);
		this.startButtonAnimator.SetBool("exit", true);
		// Matches DoStart, which begins the bonus wheel in this case once the tutorials are done.
		if (dailyBonus.IsAvailable)
		{
			titleAnimator.SetTrigger("out");
		}
		StartCoroutine(DoStart());
	}

	public void OpenFacebook()
	{
		Application.OpenURL("https://www.facebook.com/ExampleGamePage");
	}

	public void OpenTwitter()
	{
		Application.OpenURL("https://twitter.com/examplegamepage");
	}

	public void GameCenter()
	{
		if (!PlatformsSystem.isSignedIn)
		{
			PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);
		}
		else
		{
			PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
		}

	}

	public void GooglePlayServices()
	{
		if (!PlatformsSystem.isSignedIn)
		{
			// The handler is added before Login so it receives completion; EnableGoogleButtons
			// detaches itself, so it runs once per attempt.
			PlatformsSystem.OnActivationComplete += EnableGoogleButtons;
			PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);

		}
	}

	public void GoogleLeaderboard()
	{
		PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
	}

	public void GoogleAchievements()
	{
		PlatformsSystem.ShowAchievements();
	}

	public void Achievements()
	{
		PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
	}

	public void ToggleMusic()
	{
		bool isMuted = gameManager.soundManager.ToggleMuteMusic();
		ChangeSprite(isMuted, musicButton);
	}

	public void ToggleSFX()
	{
		bool isMuted = gameManager.soundManager.ToggleMuteSFX();
		ChangeSprite(isMuted, sfxButton);
	}

	public void ClearUI()
	{
		gameCenterButton.gameObject.SetActive(false);
		googleAchievementsButton.SetActive(false);
		googleLeaderboardButton.SetActive(false);
		googleButton.gameObject.SetActive(false);
		musicButton.gameObject.SetActive(false);
		sfxButton.gameObject.SetActive(false);
		facebookButton.SetActive(false);
		twitterButton.SetActive(false);
	}

	private void LoginToGameCenter()
	{
		if (!PlatformsSystem.isSignedIn)
		{
			PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);
		}
		else
		{
			PlatformsSystem.Show(PlatformLeaderboardsId.obrotra_leaderboard_1);
		}
	}

	private void LoginToGoogle()
	{
		if (!PlatformsSystem.isSignedIn)
		{
			PlatformsSystem.OnActivationComplete += EnableGoogleButtons;
			PlatformsSystem.Login(AdCategories.IS.TITLE_SCREEN);

		}
	}

	private void EnableGoogleButtons(bool unusedParam = true)
	{
		PlatformsSystem.OnActivationComplete -= EnableGoogleButtons;

	}

	void NoInternet()
	{
		PopUpManager.Instance.LoadPopUp("Internet Error Popup", string.Empty, string.Empty);
	}

	IEnumerator DoStart()
	{

		yield return new WaitForSeconds(1f);
		// Tutorial flags take priority over the bonus wheel and the main menu.
		if (!gameManager.tutorialLoader.TutorialData.hasShowedPart1Tutorial)
		{
			LoadingManager.LoadScene("Tutorial Part 1");
		}
		else if (!gameManager.tutorialLoader.TutorialData.hasShowedLabTutorial)
		{
			LoadingManager.LoadScene("Lab_Round_1");
		}
		else
		{
			if (!dailyBonus.IsAvailable)
			{
				// The main menu loads only when Navigate returns false.
				if (!NotificationNavigationStarter.Navigate())
				{
					LoadingManager.LoadScene("Main Menu");
				}
			}
			else
			{
				dailyBonus.Begin(this);
			}
		}
	}


	/// <summary>
	/// Muted shows the button's disabled sprite and unmuted its pressed sprite, both taken from its
	/// SpriteState.
	/// </summary>
	void ChangeSprite(bool state, Button button)
	{
		if (state)
		{
			button.image.sprite = button.spriteState.disabledSprite;
		}
		else
		{
			button.image.sprite = button.spriteState.pressedSprite;
		}
	}

}
