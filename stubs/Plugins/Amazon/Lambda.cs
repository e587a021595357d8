// Stand-in for the AWS Mobile SDK's Lambda client: InvokeAsync hands the call to the in-process stand-in for the
// game's server (GameServerStandIn) and answers the callback on a later frame.
using System;
using System.IO;
using System.Text;
using Amazon.CognitoIdentity;
using Amazon.Lambda.Model;
using Amazon.Runtime;

namespace Amazon.Lambda
{
    public interface IAmazonLambda
    {
        void InvokeAsync(InvokeRequest request, AmazonServiceCallback<InvokeRequest, InvokeResponse> callback);
    }

    public class AmazonLambdaClient : IAmazonLambda
    {
        readonly CognitoAWSCredentials credentials;

        public AmazonLambdaClient(CognitoAWSCredentials credentials, RegionEndpoint region)
        {
            this.credentials = credentials;
        }

        public void InvokeAsync(InvokeRequest request, AmazonServiceCallback<InvokeRequest, InvokeResponse> callback)
        {
            string caller = credentials != null ? credentials.DeviceId : "";
            string answer;
            Exception error = GameServerStandIn.Invoke(request.FunctionName, request.Payload, caller, out answer);
            InvokeResponse response = null;
            if (error == null)
            {
                response = new InvokeResponse();
                response.Payload = new MemoryStream(Encoding.UTF8.GetBytes(answer));
            }
            AmazonServiceResult<InvokeRequest, InvokeResponse>.AnswerLater(callback, request, response, error);
        }
    }
}

namespace Amazon.Lambda.Model
{
    public class InvokeRequest
    {
        public string FunctionName { get; set; }

        public string Payload { get; set; }
    }

    public class InvokeResponse
    {
        public MemoryStream Payload { get; set; }
    }
}

namespace Amazon.Lambda.Util
{
    // The scripts only name this namespace in a using line.
    internal static class NamespacePlaceholder
    {
    }
}
