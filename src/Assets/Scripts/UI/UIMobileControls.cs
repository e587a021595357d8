/*
 * Shows or hides the on-screen joystick and buttons by toggling their Image components, and
 * forwards Init to the joystick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class UIMobileControls : MonoBehaviour
{
    public Image joystickBackground;
    public Image joystick;
    public Image attack;
    public Image action;
    public Image weaponSwap;
    public Joystick joystickControls;

    public void Init()
    {
        joystickControls.Init();
    }

    public void EnableActionButton(bool state)
    {
        action.enabled = state;
    }

    public void EnableAttackButton(bool state)
    {
        attack.enabled = state;
    }

    public void EnableWeaponSwapButton(bool state)
    {
        weaponSwap.enabled = state;
    }

    public void EnableJoystick(bool state)
    {
        // The knob and its background are toggled together.
        joystick.enabled = state;
        joystickBackground.enabled = state;
    }
}
