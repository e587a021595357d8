/*
 * Runs the tutorial cart cutscene. Init caches the Animator and the gameplay manager, so it must
 * come before StartAnimation. AnimationFinished restores the camera limit and the player instance,
 * and sets up each assassin with the gameplay manager. It then starts dialog TUTORIAL_DIALOGUE_7
 * and hides the cart.
 */
using UnityEngine;

public class TutorialCartAnimation : MonoBehaviour, IAddGameplayManager {

    private const string play = "Play";

    public Transform cameraPoint;
    public TutorialAssasinBrain[] assasins;

    private Animator animator;
    private GamePlayManager gameplayManager;

    public void Init(GamePlayManager gameplayManager) {
        animator = GetComponent<Animator>();
        this.gameplayManager = gameplayManager;
    }

    public void StartAnimation() {
        gameObject.SetActive(true);
        animator.SetTrigger(play);
    }

    /// <summary>
    /// Turning assassins off also forces their Idle animation, so none is left mid-action.
    /// </summary>
    public void ActivateAssasins(bool activate) {
        foreach (TutorialAssasinBrain assasin in assasins) {
            assasin.isActive = activate;

            if (!activate) {
                assasin.AnimatorBase.PlayAnimation("Idle"); 
            }
        }
    }

    private void AnimationFinished() {
        gameplayManager.CameraManager.CameraFollow.limitCamera = true;

        gameplayManager.PlayerManager.SetPlayerInstance(gameplayManager.PlayerManager.Player);

        foreach (TutorialAssasinBrain assasin in assasins) {
            assasin.gameObject.SetActive(true);
            // Unparenting keeps the assassins active in the scene, because disabling the cart at
            // the end would otherwise deactivate them with it.
            assasin.transform.SetParent(null);
            assasin.Init(gameplayManager, null);
        }

        PrefabMonoSingleton<UIDialogs>.Instance.StartDialog("TUTORIAL_DIALOGUE_7");

        gameObject.SetActive(false);
    }
}
