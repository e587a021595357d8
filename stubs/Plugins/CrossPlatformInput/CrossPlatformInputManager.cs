// Stand-in for Unity Standard Assets' CrossPlatformInput: the virtual axes and buttons read the input the host sets on UnityEngine.Input.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }

        public static bool GetButtonDown(string name)
        {
            return Input.GetButtonDown(name);
        }

        public static bool GetButtonUp(string name)
        {
            return Input.GetButtonUp(name);
        }
    }
}
