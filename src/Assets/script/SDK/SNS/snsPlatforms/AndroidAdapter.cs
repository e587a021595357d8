/*
 * Gets a push token on Android by calling the static register method of a Java plugin class with
 * the stored ID, then reports the result through one of two events. An empty token counts as
 * failure; any other value is passed to the success subscribers. The call is synchronous, so
 * handlers must be attached before register runs.
 */
using Normeno.SDK.Argo.Push.Platforms;
using UnityEngine;

namespace Normeno.SDK.Argo.Push.Platforms
{
    public class AndroidAdapter : IPlatformAdapter
    {
        private const string CLASS_NAME = "com.amazonaws.unity.AWSUnityGCMWrapper";

        private string gcmID;

        public event DeviceRegistrationSuccess OnDeviceRegistrationSuccess;
        public event DeviceRegistrationFailure OnDeviceRegistrationFailure;

        public AndroidAdapter(string gcmId)
        {
            gcmID = gcmId;
        }

        public void register()
        {
            // The using block disposes the Java class reference once the call returns.
            using (AndroidJavaClass pluginClass = new AndroidJavaClass(CLASS_NAME))
            {
                string token = pluginClass.CallStatic<string>("register", gcmID);

                if (token == string.Empty)
                {
                    if (OnDeviceRegistrationFailure != null)
                    {
                        OnDeviceRegistrationFailure("Failed to register the to Google Cloud Manager");
                        // Only the event that fired is cleared, which makes it one-shot: a later
                        // register needs new subscribers for that outcome, while the other event
                        // keeps its handler.
                        OnDeviceRegistrationFailure = null;
                    }
                }
                else if (OnDeviceRegistrationSuccess != null)
                {
                    OnDeviceRegistrationSuccess(token);
                    OnDeviceRegistrationSuccess = null;
                }                              
            }
        }
    }
}
