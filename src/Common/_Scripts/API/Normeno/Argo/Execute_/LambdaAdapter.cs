/*
 * Invokes AWS Lambda functions by name through a client built from Cognito credentials and a
 * region, and reports each result through its success or failure event with the full function name
 * as sender.
 */
using System;
using Amazon;
using Amazon.Lambda;
using Amazon.Lambda.Model;
using Amazon.Lambda.Util;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.Util;

namespace Normeno.SDK.Argo.Execute
{
	public class LambdaAdapter : IExecuteAdapter
	{
		private IAmazonLambda lambdaClient;
		private string lambdaPrefix;

        public LambdaAdapter(RegionEndpoint region, CognitoAWSCredentials credentials, string lambdaPrefix)
        {
			this.lambdaPrefix = lambdaPrefix;
			lambdaClient = new AmazonLambdaClient(credentials, region);
		}

		public event ResponseSuccess OnResponseSuccess;
        public event ResponseFailure OnResponseFailure;

		public void call(string method, string payloadJson = "{}")
		{
			InvokeRequest invokeRequest = new InvokeRequest ();
			// The name is the prefix, a hyphen and the method, e.g. prefix "game" with "getConfig"
			// gives "game-getConfig".
			invokeRequest.FunctionName = lambdaPrefix + '-' + method;	
			invokeRequest.Payload = payloadJson;
			
			// Returns immediately; the response arrives later in HandleResponseReceived.
			lambdaClient.InvokeAsync (invokeRequest, HandleResponseReceived);
		}

		private void HandleResponseReceived(AmazonServiceResult<InvokeRequest, InvokeResponse> response)
        {
		 	if(response.Exception == null) { 
				// The payload bytes are decoded as UTF-8 and a newline is appended before reaching
				// subscribers.
				OnResponseSuccess(response.Request.FunctionName,  System.Text.Encoding.UTF8.GetString(response.Response.Payload.ToArray()) + "\n");
			} else {
				OnResponseFailure(response.Request.FunctionName, response.Exception);
			}
		}
	}
}
