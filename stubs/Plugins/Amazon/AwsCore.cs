// Stand-in for the AWS Mobile SDK for Unity, core parts: UnityInitializer, RegionEndpoint, CognitoAWSCredentials and
// AmazonServiceResult. The stand-in clients answer on a later frame of the stand-in engine through their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon
{
    public static class UnityInitializer
    {
        // The stand-in clients answer through their own hidden frame runner, so nothing is attached here.
        public static void AttachToGameObject(GameObject gameObject)
        {
        }
    }

    public class RegionEndpoint
    {
        static readonly Dictionary<string, RegionEndpoint> endpoints = new Dictionary<string, RegionEndpoint>();

        RegionEndpoint(string systemName)
        {
            SystemName = systemName;
        }

        public string SystemName { get; private set; }

        public static RegionEndpoint GetBySystemName(string systemName)
        {
            if (systemName == null)
            {
                throw new ArgumentNullException("systemName");
            }
            RegionEndpoint endpoint;
            if (!endpoints.TryGetValue(systemName, out endpoint))
            {
                endpoint = new RegionEndpoint(systemName);
                endpoints[systemName] = endpoint;
            }
            return endpoint;
        }

        public override string ToString()
        {
            return SystemName;
        }
    }
}

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            IdentityPoolId = identityPoolId;
            Region = region;
            // An unauthenticated Cognito identity belongs to the device.
            DeviceId = SystemInfo.deviceUniqueIdentifier;
        }

        public string IdentityPoolId { get; private set; }

        internal RegionEndpoint Region { get; private set; }

        internal string DeviceId { get; private set; }
    }
}

namespace Amazon.Runtime
{
    public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

    public class AmazonServiceResult<TRequest, TResponse>
    {
        internal AmazonServiceResult(TRequest request, TResponse response, Exception exception)
        {
            Request = request;
            Response = response;
            Exception = exception;
        }

        public TRequest Request { get; private set; }

        public TResponse Response { get; private set; }

        public Exception Exception { get; private set; }

        // Answers the callback on a later frame, as the SDK does.
        internal static void AnswerLater(AmazonServiceCallback<TRequest, TResponse> callback, TRequest request, TResponse response, Exception exception)
        {
            if (callback == null)
            {
                return;
            }
            AmazonServiceResult<TRequest, TResponse> result = new AmazonServiceResult<TRequest, TResponse>(request, response, exception);
            StandInFrames.Later(delegate { callback(result); });
        }
    }
}

namespace Amazon.Util
{
    // The scripts only name this namespace in a using line.
    internal static class NamespacePlaceholder
    {
    }
}
