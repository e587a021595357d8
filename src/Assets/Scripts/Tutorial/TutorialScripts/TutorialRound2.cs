/*
 * Runs the second-round weapon tutorial as a chain of popups driven by round-state events and
 * popup-close events. Init either removes the step if it was already shown, or equips three
 * weapons, locks the controls and starts listening. Round start shows the swap popup. Closing it
 * shows the durability popup, and closing that shows the legendary popup and re-enables attacking.
 * Round completion clears the third slot and records the step as done.
 */
using UnityEngine;

public class TutorialRound2 : MonoBehaviour, EventListener, IAddGameplayManager
{
    GamePlayManager gameplayManager;

    /// <summary>
    /// Unity also calls OnDisable when the object is destroyed, including the Destroy in Init. The
    /// achievement and completion events are therefore sent on that path too.
    /// </summary>
    private void OnDisable() {
        if (gameplayManager.GameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo)
        {
            // An empty weapon name for slot 2 clears the slot that Init filled.
            gameplayManager.GameManager.inventory.EquipWeapon(string.Empty, 2);
        }

        PlatformsSystem.Award(PlatformAchievementId.obrotra_achievement_1);
        AppsFlyerLayer.CustomEvent("tutorial_complete", null);
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.TUTORIAL_COMPLETE, null);
        PopUp.Event_PopUpClosedWithId -= InfoPopup_Event_PopUpClosedWithId;
    }

    public void Init(GamePlayManager gameplayManager) {
        this.gameplayManager = gameplayManager;

        // A completed tutorial skips all setup and removes this object.
        if (gameplayManager.GameManager.tutorialLoader.TutorialData.hasShowedutorialRoundTwo)
        {
            Destroy(gameObject);
        }
        else
        {
            Eve.Listen<E_RoundState>(RoundCompleted, this);

            PopUp.Event_PopUpClosedWithId += InfoPopup_Event_PopUpClosedWithId;

            AnalyticsHelper.LogTutorialScreen("16_round2_tut");

            // Slots 0, 1 and 2 receive fixed weapons so every player sees the same tutorial
            // loadout.
            gameplayManager.GameManager.inventory.EquipWeapon("BAGUETTE", 0);
            gameplayManager.GameManager.inventory.EquipWeapon("CHICKEN DRUMSTICKS", 1);
            gameplayManager.GameManager.inventory.EquipWeapon("COCK SOCK", 2);

            // Action, movement and attack stay off until the popups re-enable attack. Only the
            // weapon swap button is turned on, at round start.
            gameplayManager.UIManager.gameplayPanel.controls.ActivateActionButton(false);
            gameplayManager.UIManager.gameplayPanel.controls.ActivateJoystick(false);
            gameplayManager.UIManager.gameplayPanel.controls.ActivateAttackButton(false);
        }       
    }

    private void InfoPopup_Event_PopUpClosedWithId(string id) {
        switch (id) {
            case "Tutorial Weapon swap Popup":
                // Performs the swap for the player. The swap button is then turned off so the
                // player cannot swap again during the durability popup.
                Eve.TriggerEvent(new E_TurnWeapon());
                MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Weapon durability Popup");
                gameplayManager.UIManager.gameplayPanel.controls.ActivateWeaponSwapButton(false);
                break;
            case "Tutorial Weapon durability Popup":
                MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Legendary activation");
                // Attack comes back only after the last popup in the chain has been opened.
                gameplayManager.UIManager.gameplayPanel.controls.ActivateAttackButton(true);
                break;
        }
    }

    void RoundCompleted(BaseEvent bEvent) {
        // The cast gives null for any other event type. The switch then throws, so only
        // E_RoundState may reach this handler.
        E_RoundState roundStateEvent = bEvent as E_RoundState;

        switch (roundStateEvent.State) {
            case RoundState.GAME_STARTED:
                gameplayManager.UIManager.gameplayPanel.controls.ActivateWeaponSwapButton(true);
                MonoSingleton<PopUpManager>.Instance.LoadPopUp("Tutorial Weapon swap Popup");

                break;
            case RoundState.GAME_COMPLETED:
                // Removes the tutorial-only third weapon before the step is marked complete.
                gameplayManager.GameManager.inventory.UnEquipWeapon(2);
                gameplayManager.GameManager.tutorialLoader.TutorialRoundTwoCompleted();
                break;
        }
    }
}
