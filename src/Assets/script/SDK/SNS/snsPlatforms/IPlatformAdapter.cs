/*
 * Defines a platform adapter that registers the device and reports the outcome: a token on
 * success, or an error message on failure.
 */
namespace Normeno.SDK.Argo.Push.Platforms
{
    public delegate void DeviceRegistrationSuccess(string token);
    public delegate void DeviceRegistrationFailure(string errorMessage);

    public interface IPlatformAdapter
    {
        event DeviceRegistrationSuccess OnDeviceRegistrationSuccess;
        event DeviceRegistrationFailure OnDeviceRegistrationFailure;

        void register();
    }
}
