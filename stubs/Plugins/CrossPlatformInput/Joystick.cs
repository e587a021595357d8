// Stand-in for Unity Standard Assets' CrossPlatformInput: the on-screen joystick component; its axes come from the input the host sets, so Init has nothing to set up.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        public void Init()
        {
        }
    }
}
