/*
 * Plays round 1's second intro animation and then hands over to play. Init must run first because
 * it caches the manager and the Animator. When the animation ends, the object is hidden, the
 * player is placed on screen, the gameplay panel is shown and GAME_STARTED is raised through Eve.
 */
using UnityEngine;

public class TowerRound1Part2 : MonoBehaviour
{
    private const string play = "Play";

    private Animator animator;
    private GamePlayManager gameplayManager;

    public void Init(GamePlayManager gameplayManager)
    {
        this.gameplayManager = gameplayManager;
        animator = GetComponent<Animator>();
    }

    public void PlayAnimatiom()
    {
        animator.gameObject.SetActive(true);
        animator.SetTrigger(play);
    }

    protected void AnimationCompleted()
    {
        animator.gameObject.SetActive(false);
        gameplayManager.PlayerManager.Player.PlaceOnscreen();
        gameplayManager.UIManager.gameplayPanel.Activate(true);
        Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
    }
}
