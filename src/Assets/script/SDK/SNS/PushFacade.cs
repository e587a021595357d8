/*
 * Connects device-level push registration to the push backend. The platform adapter gets a device
 * token; on success the token goes to the push adapter for registration, and on failure the push
 * adapter deregisters. The push adapter's own success or failure is raised again as
 * OnRegistrationSuccess or OnRegistrationFail, so callers only subscribe to the facade. If nobody
 * subscribes, those final events are skipped.
 */
using Amazon;
using Normeno.SDK.Argo.Push.Platforms;

namespace Normeno.SDK.Argo.Push
{
    public class PushFacade
    {
        private IPlatformAdapter platformAdapter;
        private IPushAdapter pushAdapter;

        public delegate void RegistrationAction();
        public event RegistrationAction OnRegistrationSuccess;
        public event RegistrationAction OnRegistrationFail;

        public PushFacade(IPushAdapter pushAdapter, IPlatformAdapter platformAdapter)
        {
            this.platformAdapter = platformAdapter;
            this.pushAdapter = pushAdapter;

            // Handlers are attached before register can be called, because a platform adapter may
            // report its result synchronously inside register (the Android adapter does), and a
            // result raised with no subscriber is lost.
            AddListeners();
        }

        protected void AddListeners()
        {
            //Platform to Push listener
            platformAdapter.OnDeviceRegistrationSuccess += HandleDeviceRegistrationSuccess;
            platformAdapter.OnDeviceRegistrationFailure += HandleDeviceRegistrationFailure;

            //Push registration status listener
            pushAdapter.OnRegistrationSuccess += HandleRegistrationSuccess;
            pushAdapter.OnRegistrationFailure += HandleRegistrationFailure;
        }

        public void register()
        {
            platformAdapter.register();
        }

        public void unregister()
        {
        }
        

        //Methods for listening to Platform and handling changes (register/unregister)
        void HandleDeviceRegistrationSuccess(string deviceToken)
        {
            // The token is passed straight to the push backend; the facade reports success only
            // after the push adapter raises its own result.
            pushAdapter.register(deviceToken);
        }

        void HandleDeviceRegistrationFailure(string errorMessage)
        {
            // A token failure leads to deregister; for the SNS adapter this deletes the endpoint
            // from an earlier successful registration, or does nothing if there is none.
            pushAdapter.deregister();
        }
        
        //Methods listening to AWS SNS Push adapter for registration status
        void HandleRegistrationSuccess()
        {
            if(OnRegistrationSuccess != null)
            {
                OnRegistrationSuccess();
            }
        }

        void HandleRegistrationFailure()
        {
            if (OnRegistrationFail != null)
            {
                OnRegistrationFail();
            }
        }
    }
}
