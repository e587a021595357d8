// Stand-in for the AWS Mobile SDK's SNS client: platform endpoints are created (an ARN made from the token) and
// deleted plainly, answering the callback on a later frame.
using System;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.SimpleNotificationService.Model;

namespace Amazon.SimpleNotificationService
{
    public class AmazonSimpleNotificationServiceClient
    {
        readonly RegionEndpoint region;

        /// <summary>
        /// The credentials are ignored here; the real client signs every request with them, while
        /// this stub never reaches the service.
        /// </summary>
        public AmazonSimpleNotificationServiceClient(CognitoAWSCredentials credentials, RegionEndpoint region)
        {
            this.region = region;
        }

        public void CreatePlatformEndpointAsync(CreatePlatformEndpointRequest request, AmazonServiceCallback<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse> callback)
        {
            if (string.IsNullOrEmpty(request.Token) || string.IsNullOrEmpty(request.PlatformApplicationArn))
            {
                AmazonServiceResult<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse>.AnswerLater(callback, request, null,
                    new ArgumentException("Token and PlatformApplicationArn are required."));
                return;
            }
            CreatePlatformEndpointResponse response = new CreatePlatformEndpointResponse();
            // The real service answers with an endpoint ARN ending in an id it generates itself;
            // this stub appends the device token instead, so the same token and application always
            // give the same ARN.
            response.EndpointArn = EndpointArn(request.PlatformApplicationArn, request.Token);
            AmazonServiceResult<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse>.AnswerLater(callback, request, response, null);
        }

        public void DeleteEndpointAsync(DeleteEndpointRequest request, AmazonServiceCallback<DeleteEndpointRequest, DeleteEndpointResponse> callback)
        {
            if (string.IsNullOrEmpty(request.EndpointArn))
            {
                AmazonServiceResult<DeleteEndpointRequest, DeleteEndpointResponse>.AnswerLater(callback, request, null,
                    new ArgumentException("EndpointArn is required."));
                return;
            }
            AmazonServiceResult<DeleteEndpointRequest, DeleteEndpointResponse>.AnswerLater(callback, request, new DeleteEndpointResponse(), null);
        }

        // arn:aws:sns:REGION:ACCOUNT:app/GCM/NAME becomes arn:aws:sns:REGION:ACCOUNT:endpoint/GCM/NAME/TOKEN.
        string EndpointArn(string platformApplicationArn, string token)
        {
            int app = platformApplicationArn.IndexOf(":app/", StringComparison.Ordinal);
            if (app >= 0)
            {
                return platformApplicationArn.Substring(0, app) + ":endpoint/" + platformApplicationArn.Substring(app + 5) + "/" + token;
            }
            return "arn:aws:sns:" + region + ":endpoint/" + token;
        }
    }
}

namespace Amazon.SimpleNotificationService.Model
{
    public class CreatePlatformEndpointRequest
    {
        public string Token { get; set; }

        public string PlatformApplicationArn { get; set; }
    }

    public class CreatePlatformEndpointResponse
    {
        public string EndpointArn { get; set; }
    }

    public class DeleteEndpointRequest
    {
        public string EndpointArn { get; set; }
    }

    public class DeleteEndpointResponse
    {
    }
}
