/*
 * Wraps an execute adapter with one method per remote operation, each passing a fixed operation
 * name and, for some, a JSON payload string to the adapter's call. The constructor subscribes to
 * the adapter's success and failure events, and the facade re-raises them through its own events
 * with the sender unchanged, so callers subscribe here rather than on the adapter. No method
 * returns a result; results arrive only through those events.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Normeno.SDK.Argo.Execute
{
	public class ExecuteFacade
	{
		public delegate void ResponseSuccess (string sender, string response);
		public delegate void ResponseFailure (string sender, Exception exception);

		public const string GET_APP_CONFIG = "getConfig";
		public const string GET_USER_DATA = "getUserData";		
		public const string SAVE_USER_DATA = "saveUserData";
		public const string VALIDATE_RECEIPT = "validateReceipt";
		public const string GET_LEADERBOARD = "getLeaderboard";
		public const string GET_GLOBAL_LEADERBOARD = "getGlobalLeaderboard";

		protected IExecuteAdapter lambdaAdapter;

		public event ResponseSuccess OnResponseSuccess;
		public event ResponseFailure OnResponseFailure;

		public ExecuteFacade (IExecuteAdapter lambdaAdapter)
		{
			this.lambdaAdapter = lambdaAdapter;
            AddListeners();
        }

        protected void AddListeners()
        {
            lambdaAdapter.OnResponseSuccess += HandleResponseSuccess;
            lambdaAdapter.OnResponseFailure += HandleResponseFailure;
        }

		public void GetAppConfig ()
		{
			lambdaAdapter.call (GET_APP_CONFIG);
		}

		public void GetUserData()
		{
			lambdaAdapter.call (GET_USER_DATA);
		}

		public void SaveUserData(string userDataJson)
		{
			lambdaAdapter.call (SAVE_USER_DATA, userDataJson);
		}

		public void ValidateReceipt(string receiptJson)
        {
			lambdaAdapter.call (VALIDATE_RECEIPT, receiptJson);
		}

		public void GetLeaderboard(string levelName = null, int limit = 0)
        {
            // Without a level name the request goes out with no payload; otherwise the name is
            // escaped and wrapped in a one-field JSON object.
            if (levelName == null)
            {
                lambdaAdapter.call(GET_LEADERBOARD);
            }else
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("level", levelName);

                // Backslashes are doubled before quotes are escaped, so a name like a"b becomes
                // a\"b and the JSON is {"level":"a\"b"}; in the other order the backslash added
                // for the quote would be doubled too.
                string escapedLevel = parameters["level"].Replace("\\", "\\\\").Replace("\"", "\\\"");
                lambdaAdapter.call(GET_LEADERBOARD, "{\"level\":\"" + escapedLevel + "\"}");
            }
            
        }

        public void GetGlobalLeaderboard()
        {
            lambdaAdapter.call(GET_GLOBAL_LEADERBOARD);
        }

        #region Callbacks
        /// <summary>
        /// The null check skips forwarding when nothing has subscribed to the facade, since raising
        /// an event with no handlers would throw.
        /// </summary>
        protected void HandleResponseSuccess(string sender, string response) {
            if(OnResponseSuccess != null) {
                OnResponseSuccess(sender, response);
            }
        }
        
        protected void HandleResponseFailure(string sender, Exception exception) {
            if(OnResponseFailure != null) {
                OnResponseFailure(sender, exception);
            }
        }
		#endregion
	}
}
