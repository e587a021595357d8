/*
 * Builds a set of AWS-backed service facades from a remote JSON config. The constructor creates
 * only the web facade and hooks its response event. Init sends the config request through a
 * MonoBehaviour. When the response arrives, HandleConfigReceived parses it, builds a region and
 * Cognito credentials, and uses them to construct the analytics, auth, execute and push facades
 * before raising OnPlatformReady. Until that event fires, Auth, Execute, Push and Analytics are
 * null, so callers must wait for it.
 */
using UnityEngine;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics;
using Normeno.SDK.Argo.Auth;
using Normeno.SDK.Argo.Execute;
using Normeno.SDK.Argo.Push;
using Normeno.SDK.Argo.Push.Platforms;
using Normeno.SDK.Argo.Web;

namespace Normeno.SDK.Argo
{
    public class Platform
    {
        public delegate void ReadyHandler ();

        public AuthFacade Auth;
        public ExecuteFacade Execute;
        public WebFacade Web;
        public PushFacade Push;
        public MobileAnalyticsManager.MobileAnalyticsManager Analytics;

        private RegionEndpoint region;
        private CognitoAWSCredentials credentials;
        private string configUrl;

        public Platform (string configUrl)
        {
            this.configUrl = configUrl;

            Web = new WebFacade ();
            Web.OnResponseReceived += HandleConfigReceived;
        }

        public event ReadyHandler OnPlatformReady;

        /// <summary>
        /// The MonoBehaviour is handed to the web facade for the request, so the config is fetched
        /// asynchronously and nothing is ready when this returns.
        /// </summary>
        public void Init (MonoBehaviour monobehavior)
        {
            Web.Request(monobehavior, configUrl);
        }

        void HandleConfigReceived (string response)
        {
            var config = JsonUtility.FromJson<Config> (response);
            // config.region must be a system name such as us-east-1 that
            // RegionEndpoint.GetBySystemName recognises.
            region = RegionEndpoint.GetBySystemName (config.region);
            credentials = new CognitoAWSCredentials (config.identityPoolId, region);
            Analytics = MobileAnalyticsManager.MobileAnalyticsManager.GetOrCreateInstance(config.analyticsAppId, credentials, region);
            Debug.LogWarning(Analytics);
            Debug.LogWarning(config.analyticsAppId);
            Debug.LogWarning(credentials);
            Auth = new AuthFacade(new CognitoAdapter (region, credentials));
            
            Execute = new ExecuteFacade((new LambdaAdapter (region, credentials, config.dynamoDbPrefix)));
            Push = new PushFacade(new SnsAdapter (region, credentials, config), new AndroidAdapter(config.gcmId));

            // The event is raised only after every facade is assigned, so handlers can use all of
            // them.
            if (OnPlatformReady != null) {
                OnPlatformReady();
            }
        }
    }
}
