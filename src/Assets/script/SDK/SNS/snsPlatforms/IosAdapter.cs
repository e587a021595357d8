/*
 * Implements IPlatformAdapter with an empty register, so neither device registration event is
 * raised through it.
 */
using UnityEngine;

namespace Normeno.SDK.Argo.Push.Platforms
{
    public class IosAdapter : IPlatformAdapter
    {
        public event DeviceRegistrationSuccess OnDeviceRegistrationSuccess;
        public event DeviceRegistrationFailure OnDeviceRegistrationFailure;

        public IosAdapter()
        {
        }

        public void register()
        {
        }
    }
}
