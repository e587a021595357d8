/*
 * Drives the in-game tutorial from events. Start hides most of the HUD, and later dialog
 * completions and popup closes turn the pieces back on. The first enemy death spawns a wave of
 * enemiesPerWave random enemies. Deaths are then counted, and each removal from the swarm checks
 * whether the wave is full. After WAVE3, the player is stopped and moved to a fixed spot, the
 * camera follows the cart point and the cart animation starts. Once TUTORIAL_DIALOGUE_7 completes,
 * assassinsAreOn is set, so the player's death completes part 1 instead of restarting it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager : GamePlayManager
{
    public List<EnemyBase> enemies;

    /// <summary>
    /// A wave ends when enemiesDiedCounter equals this value exactly.
    /// </summary>
    public int enemiesPerWave = 4;
    public TutorialCartAnimation cartAnimation;
    public TutorialOBROTRAScared obrotraScared;

    private enum EnemyWaves
    {
        WAVE1,
        WAVE2,
        WAVE3
    }

    private EnemyWaves wave = EnemyWaves.WAVE1;
    private int enemiesDiedCounter = 0;
    /// <summary>
    /// The first death only starts wave 1 and is not counted toward it.
    /// </summary>
    private bool firstEnemy = true;
    private bool assassinsAreOn = false;
    private Player obrotra;
    /// <summary>
    /// Static, so it outlives scene reloads, and Start sets it back to false each time.
    /// </summary>
    public static bool showedHealthMessage = false;

    protected override void Awake()
    {
        base.Awake();
        // Set in Awake so the tutorial swarm mode is in place before any Start runs.
        SwarmManager.swarmMode = SwarmMode.TUTORIAL;
        PrefabMonoSingleton<UIDialogs>.Instance.Init();
    }

    protected override void Start()
    {
        base.Start();
        // The as cast gives null for a non-Player instance, and the following lines would then
        // throw.
        obrotra = PlayerManager.Player as Player;
        TutorialDisabler(UIManager.gameplayPanel);
        UIManager.gameplayPanel.controls.ActivateJoystick(false);
        obrotra.Input.PlayerCanAttack = true;
        obrotra.moveState.PlayerCanMove = true;

        showedHealthMessage = false;

        obrotraScared.Init(PlayerManager.Player);
    }

    private void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
        PopUp.Event_PopUpClosedWithId += InfoPopup_Event_InfoPopupClosed;
        EnemyBase.Event_Enemy_Died_By_Damage_Type += EnemyBase_Event_Enemy_Died_By_Damage_Type;
        SwarmManager.Event_EnemyRemovedFromSwarmManager += SwarmManager_Event_EnemyRemovedFromSwarmManager;
    }

    private void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
        PopUp.Event_PopUpClosedWithId -= InfoPopup_Event_InfoPopupClosed;
        EnemyBase.Event_Enemy_Died_By_Damage_Type -= EnemyBase_Event_Enemy_Died_By_Damage_Type;
        SwarmManager.Event_EnemyRemovedFromSwarmManager -= SwarmManager_Event_EnemyRemovedFromSwarmManager;
    }

    public void ActivatGreenSoloThug()
    {
        ActivateEnemyWave(1);
    }

    /// <summary>
    /// Draws numberOfEnemies entries at random with replacement. For example, four draws from two
    /// prefabs can repeat one of them. An empty enemies list makes the index lookup throw.
    /// </summary>
    private void ActivateEnemyWave(int numberOfEnemies)
    { //add a random enemy to the enemylist
        List<EnemyBase> newlist = new List<EnemyBase>();

        for (int i = 0; i < numberOfEnemies; i++)
        {
            EnemyBase newEnemy = enemies[Random.Range(0, enemies.Count)];
            newlist.Add(newEnemy);
        }

        List<EnemyBase> list = Spawner.SpawnEnemies(newlist);
        // Only enemies the spawner returns are activated.
        foreach (EnemyBase enemy in list)
        {
            enemy.isActive = true;
        }
    }

    private void TutorialDisabler(UIGamePlay gameplay)
    {
        if (gameplay.healthAndBeast != null)
            gameplay.healthAndBeast.Activate(false);
        if (gameplay.uiWheel != null)
            gameplay.uiWheel.gameObject.SetActive(false);
        if (gameplay.score != null)
            gameplay.score.gameObject.SetActive(false);
        if (gameplay.pauseButton != null)
            gameplay.pauseButton.SetActive(false);
        if (gameplay.controls != null)
        {
            gameplay.controls.ActivateAttackButton(false);
            gameplay.controls.ActivateActionButton(false);
            gameplay.controls.ActivateWeaponSwapButton(false);
        }
    }

	protected override void PlayerDied()
	{
        // Before the assassins are armed, dying restarts part 1. After that, death is the expected
        // end and leads on to Lab_Round_1.
        if(!assassinsAreOn)
        {
            LoadingManager.LoadScene("Tutorial Part 1");
        }
        else
        {
            GameManager.tutorialLoader.TutorialPart1Completed();
            LoadingManager.LoadScene("Lab_Round_1");
        }
	}

    private void UIDialogs_Event_DialogWithIdCompleted(string dialogId)
    {
        switch (dialogId)
        {
            case "TUTORIAL_DIALOGUE_2":
                // Dialog 2 brings the player on screen and turns on the joystick and panel before
                // showing the joystick popup.
                PlayerManager.Player.PlaceOnscreen();
                UIManager.gameplayPanel.controls.ActivateJoystick(true);
                UIManager.gameplayPanel.Activate(true);
                MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Joystick use Popup", string.Empty, string.Empty, null, null);
                AnalyticsHelper.LogTutorialScreen("00_title_screen_tut");
                break;
            case "TUTORIAL_DIALOGUE_3":
                UIManager.gameplayPanel.healthAndBeast.Activate(true);
                break;
            case "TUTORIAL_DIALOGUE_7":
                // The assassins are armed only after dialog 7, which the cart animation starts
                // when it finishes.
                cartAnimation.ActivateAssasins(true);
                assassinsAreOn = true;
                break;
        }
    }

    private void InfoPopup_Event_InfoPopupClosed(string id)
    {
        switch (id)
        {
            case "Tutorial Health info Popup":
                UIManager.gameplayPanel.Activate(true);
                UIManager.gameplayPanel.healthAndBeast.Activate(true);
                UIManager.gameplayPanel.controls.ActivateAttackButton(true);
                UIManager.gameplayPanel.controls.ActivateActionButton(true);
                UIManager.gameplayPanel.controls.ActivateJoystick(true);
                break;
        }
    }

    private void SwarmManager_Event_EnemyRemovedFromSwarmManager(EnemyBase enemy)
    {
        // Logged on every removal, whether or not it ends a wave.
        AnalyticsHelper.LogTutorialScreen("01_gp_tut");
        // Trace with enemiesPerWave 4: the first death resets the counter to 0, and the next four
        // deaths raise it to 4. The removal after the fourth death then advances the wave and
        // resets the counter. Removals that do not come with a damage death never raise the count.
        if (enemiesDiedCounter == enemiesPerWave)
        {
            switch(wave)
            {
                case EnemyWaves.WAVE1:
                    wave = EnemyWaves.WAVE2;
                    enemiesDiedCounter = 0;
                    ActivateEnemyWave(enemiesPerWave);
                    break;
                case EnemyWaves.WAVE2:
                    wave = EnemyWaves.WAVE3;
                    enemiesDiedCounter = 0;
                    ActivateEnemyWave(enemiesPerWave);
                    break;
                case EnemyWaves.WAVE3:
                    UIManager.gameplayPanel.Activate(false);
                    obrotraScared.ActivateScared();
                    obrotra.moveState.PlayerCanMove = false;
                    // Movement set to 0 so the animator stops walking while the cutscene plays.
                    obrotra.PlayerAnimator.UpdateMovement(0);

                    CameraManager.CameraFollow.limitCamera = false;
                    CameraManager.CameraFollow.SetCameraToFollow(cartAnimation.cameraPoint.transform);

                    Player currentPlayer = PlayerManager.Player as Player;

                    currentPlayer.PlayerIsInvisible(false);
                    // Places the player at a fixed world position for the cutscene.
                    PlayerManager.Player.transform.position = new Vector3(-12, -0.21f, 0);

                    // Flips the player if facing left, so they face right for the cutscene.
                    if (PlayerManager.Player.Direction == Vector3.left)
                    {
                        PlayerManager.Player.Flip();
                    }
                    cartAnimation.StartAnimation();
                    break;
            }
        }
    }

    private void EnemyBase_Event_Enemy_Died_By_Damage_Type(EnemyBase enemy, DamageType damageType)
    {
        // Counted before the firstEnemy check, so the first death is counted and then wiped by the
        // reset below.
        enemiesDiedCounter++;

        if (firstEnemy)
        {
            ActivateEnemyWave(enemiesPerWave);
            UIManager.gameplayPanel.controls.ActivateJoystick(true);
            firstEnemy = false;
            enemiesDiedCounter = 0;
        }
    }
}
