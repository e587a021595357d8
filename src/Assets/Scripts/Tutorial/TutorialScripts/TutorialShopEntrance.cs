/*
 * Holds the shop entrance for the tutorial. The entrance animation is turned on once the second
 * tutorial dialogue ends. The player's first contact then locks the joystick, hides the entrance
 * and hands off to the tutorial manager.
 */
using UnityEngine;

public class TutorialShopEntrance : MonoBehaviour, IAddGameplayManager
{
    public GameObject entryAnimation;
    public TutorialManager tutorialManager;
    /// <summary>
    /// Keeps the trigger from running more than once, even if the object is enabled again.
    /// </summary>
    bool activatedOneTime;
    
    GamePlayManager gameplayManager;

    private void OnEnable() {
        UIDialogs.Event_DialogWithIdCompleted += UIDialogs_Event_DialogWithIdCompleted;
    }

    private void OnDisable() {
        UIDialogs.Event_DialogWithIdCompleted -= UIDialogs_Event_DialogWithIdCompleted;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Only colliders tagged "InteractiveCollider" that have a Player among their parents start
        // the handoff.
        if (!activatedOneTime && other.tag == "InteractiveCollider")
        {
            Player player = other.GetComponentInParent<Player>();

            if (player != null)
            {
                gameplayManager.UIManager.gameplayPanel.controls.ActivateJoystick(false);
                // Deactivating the object also runs OnDisable, which ends the dialogue
                // subscription.
                gameObject.SetActive(false);
                tutorialManager.ActivatGreenSoloThug();

                activatedOneTime = true;
            }
        }
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;
    }

    void UIDialogs_Event_DialogWithIdCompleted(string id) {
        switch (id) {
            case "TUTORIAL_DIALOGUE_2":
                entryAnimation.SetActive(true);
                break;
        }
    }
}
