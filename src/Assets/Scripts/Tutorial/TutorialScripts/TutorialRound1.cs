/*
 * Runs the first-round tutorial step. When the "Defeat enemies" popup closes, it starts the round,
 * fills the beast bar from remote configuration and logs the tutorial screen. When destroyed after
 * the game completes, it marks the lab tutorial as shown once. Init must supply the gameplay
 * manager before any popup closes or the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialRound1 : MonoBehaviour, IAddGameplayManager
{
    GamePlayManager gameplayManager;

    /// <summary>
    /// Subscribes while enabled and unsubscribes in OnDisable, so popup closes are only handled
    /// while this step is active.
    /// </summary>
    private void OnEnable() {
        PopUp.Event_PopUpClosedWithId += InfoPopup_Event_PopUpClosedWithId;
    }

    private void OnDisable() {
        PopUp.Event_PopUpClosedWithId -= InfoPopup_Event_PopUpClosedWithId;
    }

    void OnDestroy() {
        // Only marks the lab tutorial when the round actually finished and the flag is still
        // unset, so the call is not repeated.
        if (GamePlayManager.GameState == RoundState.GAME_COMPLETED &&
            !gameplayManager.GameManager.tutorialLoader.TutorialData.hasShowedLabTutorial) {
            gameplayManager.GameManager.tutorialLoader.HasShowedLabTutorial();
        }
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;
    }

    /// <summary>
    /// Popup ids are matched as exact strings, and every other id is ignored.
    /// </summary>
    void InfoPopup_Event_PopUpClosedWithId(string id) {
        switch (id) {
            case "Tutorial Defeat enemies Popup":
                Eve.TriggerEvent(new E_RoundState(RoundState.GAME_STARTED));
                gameplayManager.UIManager.gameplayPanel.healthAndBeast.UpdateBeastBar(gameplayManager.GameManager.amazonManager.configHandler.Configuration.beast_bar);
                AnalyticsHelper.LogTutorialScreen("02_round1_tut");
                break;
        }
    }
}
