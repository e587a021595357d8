/*
 * Plays this round's intro as a cutscene driven by the Animator. Init hides the player offscreen
 * and points the camera at the boss. The Animator moves on with each "Play" trigger, fired when
 * the round reaches INTRO_FINISHED and again whenever a dialog completes. Animation events start
 * the intro dialog, move the camera to the fake player, and finally hand the camera to the real
 * player and raise GAME_STARTED. Init must run before these events arrive, since every handler
 * uses the animator and gameplayManager it sets.
 */
using UnityEngine;

public class GamesConRound1 : MonoBehaviour, EventListener, IAddGameplayManager
{
    /// <summary>
    /// The trigger parameter's name, which must match the Animator controller.
    /// </summary>
    private const string play = "Play";

    public Transform boss;
    public Transform fakePlayer;
    public MoveToPoint cameraBound;
    public MoveToPoint playerBound;

    public float cameraMoveSpeed = 5;

    private GamePlayManager gameplayManager;
    private Animator animator;

    void OnEnable()
    {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    void OnDisable()
    {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
        animator = GetComponent<Animator>();

        Eve.Listen<E_RoundState>(Round, this);

        gameplayManager.PlayerManager.Player.PlaceOffscreen();
        gameplayManager.CameraManager.CameraFollow.SetCameraToFollow(boss);
    }

    /// <summary>
    /// Snaps both bounds to their targets instead of moving them, then places the player at (10.8,
    /// -9) and follows it.
    /// </summary>
    public void ChangeToPlayer()
    {
        cameraBound.SetToTargetPosition();
        playerBound.SetToTargetPosition();
        gameplayManager.PlayerManager.Player.transform.position = new Vector3(10.8f, -9 , 0);
        gameplayManager.CameraManager.CameraFollow.SetCameraToFollow(gameplayManager.PlayerManager.Player.transform);
    }

    //animation events

    void Animation_Event_Part_1_Completed()
    {
        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog(Dialogs.GAMESCON_INTRO_PART_1);
    }

    void Animation_Event_SetCameraToFakePlayer()
    {
        gameplayManager.CameraManager.CameraFollow.SetCameraToFollow(fakePlayer);
    }

    /// <summary>
    /// Unlike ChangeToPlayer, this sets the bounds moving rather than snapping them, and it also
    /// starts the game.
    /// </summary>
    void Animation_Event_ChangeToPlayer()
    {
        gameplayManager.CameraManager.CameraFollow.SetCameraToFollow(gameplayManager.PlayerManager.Player.transform);
        gameplayManager.CameraManager.CameraFollow.cameraFollowsThePlayer = true;
        gameplayManager.PlayerManager.Player.transform.position = new Vector3(10.8f, -9, 0);
        cameraBound.move = true;
        playerBound.move = true;
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }

    /// <summary>
    /// The dialog id is not checked, so any completed dialog advances the animator while this
    /// object is enabled.
    /// </summary>
    private void UIDialogs_Event_DialogWithIdCompleted(string id)
    {
        animator.SetTrigger(play);
    }

    void Round(BaseEvent bEvent)
    {
        var rEvent = bEvent as E_RoundState;
        RoundState state = rEvent.State;
        switch (state)
        {
            case RoundState.INTRO_FINISHED:
                {
                    gameplayManager.CameraManager.CameraFollow.cameraFollowsThePlayer = true;
                    animator.SetTrigger(play);
                }
                break;
        }
    }
}
