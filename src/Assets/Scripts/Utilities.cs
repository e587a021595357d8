/*
 * Reports a gamepad as connected whenever Unity lists any joystick name.
 */
using UnityEngine;

public class Utilities : MonoBehaviour 
{
	public static bool hasGamepadConnected()
	{
		return Input.GetJoystickNames().Length > 0;
	}
}
