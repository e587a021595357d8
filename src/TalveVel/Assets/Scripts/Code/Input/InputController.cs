/*
 * Static input facade. When ControllerHandler.gamepadEnabled is set it reads axes and buttons from
 * Unity's Input manager, and otherwise from CrossPlatformInputManager. Every method treats an
 * empty name as unbound and returns 0 or false without querying either source.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public abstract class InputController
{
    public static float GetAxis(string axis)
    {
        // KeyboardControls and VirtualControls set _unleash to string.Empty, so this path returns
        // 0 for that binding.
        if (axis == string.Empty)
        {
            return 0.0f;
        }
        // The flag is read on every call, so switching it takes effect on the next query.
        if (ControllerHandler.gamepadEnabled)
        {
            return UnityEngine.Input.GetAxis(axis);
        }
        else
        {
            return CrossPlatformInputManager.GetAxis(axis);
        }
    }

    public static bool GetButton(string button)
    {
        // An empty name means unbound, so the result is false.
        if (button == string.Empty)
        {
            return false;
        }
        if (ControllerHandler.gamepadEnabled)
        {
            return UnityEngine.Input.GetButton(button);
        }
        else
        {
            return CrossPlatformInputManager.GetButton(button);
        }
    }

    public static bool GetButtonUp(string button)
    {
        // Same empty-name rule as GetButton.
        if (button == string.Empty)
        {
            return false;
        }
        if (ControllerHandler.gamepadEnabled)
        {
            return UnityEngine.Input.GetButtonUp(button);
        }
        else
        {
            return CrossPlatformInputManager.GetButtonUp(button);
        }
    }

    public static bool GetButtonDown(string button)
    {
        // Same empty-name rule, so an unbound press never registers.
        if (button == string.Empty)
        {
            return false;
        }
        if (ControllerHandler.gamepadEnabled)
        {
            return UnityEngine.Input.GetButtonDown(button);
        }
        else
        {
            return CrossPlatformInputManager.GetButtonDown(button);
        }
    }


}
