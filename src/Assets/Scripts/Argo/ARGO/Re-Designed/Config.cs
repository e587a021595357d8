/*
 * A serializable holder of six string settings, read and written as a whole.
 */
using System;

namespace Normeno.SDK.Argo
{
    [Serializable]
    public class Config
    {
        public string region;
        public string identityPoolId;
        public string analyticsAppId;
        public string dynamoDbPrefix;
        public string gcmId;
        public string androidArnSNS;
    }
}
