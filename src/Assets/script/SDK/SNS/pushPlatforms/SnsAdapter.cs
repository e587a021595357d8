/*
 * Registers a device token with Amazon SNS by creating a platform endpoint under the Android
 * platform application ARN from the config, and deletes that endpoint on deregister. Both calls
 * are asynchronous. Their completion handlers check the result's Exception and raise the matching
 * success or failure event, returning early on failure. The endpoint ARN from a successful
 * registration is the only state shared between register and deregister.
 */
using System;
using Amazon;
using Amazon.Runtime;
using Amazon.CognitoIdentity;
using Amazon.SimpleNotificationService;
using Amazon.SimpleNotificationService.Model;
using Normeno.SDK.Argo;


namespace Normeno.SDK.Argo.Push
{
    public class SnsAdapter : IPushAdapter
    {


        private AmazonSimpleNotificationServiceClient snsClient;
        private Config config;

        private string platformArn;
        /// <summary>
        /// Set only by a successful registration. deregister reads it to decide whether there is an
        /// endpoint to delete.
        /// </summary>
        private string endpointArn;

        public event RegistrationSuccess OnRegistrationSuccess;
        public event RegistrationFailure OnRegistrationFailure;

        public event DeregistrationSuccess OnDeregistrationSuccess;
        public event DeregistrationFailure OnDeregistrationFailure;

        public SnsAdapter(RegionEndpoint region, CognitoAWSCredentials credentials, Config config)
        {
            // Amazon SNS Client  
            snsClient = new AmazonSimpleNotificationServiceClient(credentials, region);

            // Only the Android platform ARN is read, so every endpoint is created under that
            // platform application.
            platformArn = config.androidArnSNS;
        }
        

        /// <summary>
        /// Register the device token with Amazon SNS.
        /// </summary>
        /// <param name="deviceToken">Defines the Device ID.</param>
        
        public void register(string deviceToken)
        {
            CreatePlatformEndpointRequest cpeReq = new CreatePlatformEndpointRequest()
            {
                Token = deviceToken,
                PlatformApplicationArn = platformArn,
            };

            // The outcome is delivered later to HandleRegistrationComplete, not returned from this
            // call.
            snsClient.CreatePlatformEndpointAsync(cpeReq, HandleRegistrationComplete);
        }

        /// <summary>
        /// Deregisters the device token from Amazon SNS.
        /// </summary>
        public void deregister()
        {
            // Before any successful registration, endpointArn is null, so deregister sends nothing
            // and raises neither deregistration event.
            if(!String.IsNullOrEmpty(endpointArn))
            {
                DeleteEndpointRequest deleteReq = new DeleteEndpointRequest()
                {
                    EndpointArn = endpointArn,
                };
                snsClient.DeleteEndpointAsync(deleteReq, HandleDeregistrationComplete);
            }
        }

        private void HandleRegistrationComplete(AmazonServiceResult<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse> resultObject)
        {
            // On failure endpointArn keeps its previous value, so an endpoint from an earlier
            // success can still be deleted.
            if(resultObject.Exception != null)
            {
                if (OnRegistrationFailure != null)
                {
                    OnRegistrationFailure();
                }
                return;
            }

            CreatePlatformEndpointResponse response = resultObject.Response;

            endpointArn = response.EndpointArn;

            if (OnRegistrationSuccess != null)
            {
                OnRegistrationSuccess();
            }
        }

        private void HandleDeregistrationComplete(AmazonServiceResult<DeleteEndpointRequest, DeleteEndpointResponse> resultObject)
        {
            if (resultObject.Exception != null)
            {
                if (OnDeregistrationFailure != null)
                {
                    OnDeregistrationFailure();
                }
                return;
            }

            DeleteEndpointResponse response = resultObject.Response;

            if (OnDeregistrationSuccess != null)
            {
                OnDeregistrationSuccess();
            }
        }
    }
}
