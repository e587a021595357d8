/*
 * Defines the contract of a push adapter. register takes a device token and deregister takes no
 * arguments, and two events report whether a registration succeeded or failed.
 */
namespace Normeno.SDK.Argo.Push
{
    public delegate void RegistrationSuccess();
    public delegate void RegistrationFailure();
    public delegate void DeregistrationSuccess();
    public delegate void DeregistrationFailure();

    public interface IPushAdapter
    {
        event RegistrationSuccess OnRegistrationSuccess;
        event RegistrationFailure OnRegistrationFailure;

        void register(string deviceToken);
        void deregister();
    }
}
