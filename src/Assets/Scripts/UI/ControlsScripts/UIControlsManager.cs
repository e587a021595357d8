/*
 * Switches between the left-hand and right-hand control sets and forwards button enable calls to
 * both. Init reads the saved handedness and subscribes to control-change and weapon-setup events,
 * which are cancelled on destroy. Because both sets always receive enable calls, a hidden set is
 * already in the right state when the side changes.
 */
using UnityEngine;

public class UIControlsManager : MonoBehaviour, EventListener
{
    public UIMobileControls leftHandControls, rightHandControls;

    /// <summary>
    /// Remembers whether any weapon is equipped, so leaving a special form re-enables weapon swap
    /// only when there is something to swap.
    /// </summary>
    bool hasWeapons;
    GameLoader gameLoader;

    void OnDestroy() {
        Eve.CancelListener(this, "UIControlsManager");
    }

    public void Init(GameManager gameManager) {
        this.gameLoader = gameManager.gameLoader;

        //ADD LISTENER
        Eve.Listen<E_ChangeControls>(ActivateControls, this);

        Eve.Listen<E_GameplayInitWeapons>(EquipWeapons, this);

        CheckForChangeControlsSide(gameLoader.GameData.rightHandedControls);
    }

    public void CheckForChangeControlsSide(bool rightSide) {
        // When rightSide is true the left-hand set is shown, and when false the right-hand set is
        // shown. Only the visible set is initialized.
        leftHandControls.gameObject.SetActive(rightSide);
        rightHandControls.gameObject.SetActive(!rightSide);

        if (rightSide) {
            leftHandControls.Init();
        } else {
            rightHandControls.Init();
        }
    }

    public void ActivateAttackButton(bool value) {
        leftHandControls.EnableAttackButton(value);
        rightHandControls.EnableAttackButton(value);
    }

    public void ActivateActionButton(bool value) {
        leftHandControls.EnableActionButton(value);
        rightHandControls.EnableActionButton(value);
    }

    public void ActivateWeaponSwapButton(bool value) {
       leftHandControls.EnableWeaponSwapButton(value);
       rightHandControls.EnableWeaponSwapButton(value);
    }

    public void ActivateJoystick(bool value) {
        leftHandControls.EnableJoystick(value);
        rightHandControls.EnableJoystick(value);
    }

    /// <summary>
    /// Unlike ActivateWeaponSwapButton, this also records hasWeapons for use by SPECIAL_FORMS_OFF.
    /// </summary>
    void ActivateWeaponButton(bool activate) {
        hasWeapons = activate;
        leftHandControls.EnableWeaponSwapButton(activate);
        rightHandControls.EnableWeaponSwapButton(activate);
    }

    void ActivateControls(BaseEvent bEvent) {
        // A direct cast, so a different event type throws here instead of giving null.
        E_ChangeControls controlsEvent = (E_ChangeControls)bEvent;

        switch (controlsEvent.Controls) {
            case Controls.CONTROLS_ON:
                // Uses the same mapping as CheckForChangeControlsSide, so a rightHandedControls
                // value of true shows the left-hand set.
                if (gameLoader.GameData.rightHandedControls) {
                    rightHandControls.gameObject.SetActive(false);
                    leftHandControls.gameObject.SetActive(true);
                } else {
                    leftHandControls.gameObject.SetActive(false);
                    rightHandControls.gameObject.SetActive(true);
                }
                break;
            case Controls.SPECIAL_FORM_ON:
                // Makes the set for the current side visible but does not hide the other one.
                if (gameLoader.GameData.rightHandedControls) {
                    leftHandControls.gameObject.SetActive(true);
                } else {
                    rightHandControls.gameObject.SetActive(true);
                }

                // In a special form only movement stays usable, on both sets.
                leftHandControls.EnableActionButton(false);
                leftHandControls.EnableWeaponSwapButton(false);
                leftHandControls.EnableJoystick(true);

                rightHandControls.EnableActionButton(false);
                rightHandControls.EnableWeaponSwapButton(false);
                rightHandControls.EnableJoystick(true);
                break;
            case Controls.SPECIAL_FORMS_OFF:
                leftHandControls.EnableJoystick(true);
                leftHandControls.EnableActionButton(true);
                // Weapon swap comes back only if EquipWeapons last found a weapon.
                if (hasWeapons) {
                    leftHandControls.EnableWeaponSwapButton(true);
                }

                rightHandControls.EnableJoystick(true);
                rightHandControls.EnableActionButton(true);
                if (hasWeapons) {
                    rightHandControls.EnableWeaponSwapButton(true);
                }
                break;
            case Controls.CONTROLS_OFF:
                rightHandControls.gameObject.SetActive(false);
                leftHandControls.gameObject.SetActive(false);
                break;
        }
    }

    void EquipWeapons(BaseEvent bEvent) {
        E_GameplayInitWeapons weaponEvent = bEvent as E_GameplayInitWeapons;

        // Enables the button first and returns at the first non-null weapon. If every entry is
        // null, or the list is empty, the loop ends and the button is turned off again.
        ActivateWeaponButton(true);

        foreach (var item in weaponEvent.Weapons) {
            if (item != null) {
                return;
            }
        }

        ActivateWeaponButton(false);
    }
}
