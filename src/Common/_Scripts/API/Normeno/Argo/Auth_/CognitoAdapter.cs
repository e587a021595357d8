/*
 * Keeps a Cognito identity's logins and a local record set in memory, and reports sync results
 * through events. Synchronize validates only the stored logins. The first login with a null or
 * empty token raises OnSyncFailure with an InvalidOperationException and stops the sync. If no
 * login fails, OnSyncSuccess fires, including when there are no logins at all.
 */
using System;
using System.Collections.Generic;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;

namespace Normeno.SDK.Argo.Auth
{
    public class CognitoAdapter
    {
        private RegionEndpoint region;
        private CognitoAWSCredentials credentials;

        // The identity's logins (provider -> token) and the local copy of its dataset.
        private Dictionary<string, string> logins = new Dictionary<string, string>();
        private Dictionary<string, string> records = new Dictionary<string, string>();

        public event EventHandler<SyncManager.SyncSuccessEventArgs> OnSyncSuccess;
        public event EventHandler<SyncManager.SyncFailureEventArgs> OnSyncFailure;

        public CognitoAdapter(RegionEndpoint region, CognitoAWSCredentials credentials)
        {
            this.region = region;
            this.credentials = credentials;
        }

        public void AddLogin(string provider, string token)
        {
            // A second login for the same provider replaces the earlier token.
            logins[provider] = token;
        }

        public void Clear(bool wipeData)
        {
            logins.Clear();
            if (wipeData)
            {
                records.Clear();
            }
        }

        public void Put(Dictionary<string, string> values)
        {
            foreach (KeyValuePair<string, string> value in values)
            {
                // Later values overwrite existing keys, and keys missing from values stay as they
                // were.
                records[value.Key] = value.Value;
            }
        }

        public void Synchronize()
        {
            foreach (KeyValuePair<string, string> login in logins)
            {
                // Example: logins {graph.facebook.com: ""} fail here. Every stored login is
                // checked, not just the most recent one.
                if (String.IsNullOrEmpty(login.Value))
                {
                    if (OnSyncFailure != null)
                    {
                        OnSyncFailure(this, new SyncManager.SyncFailureEventArgs(new InvalidOperationException("Invalid login token for " + login.Key)));
                    }
                    // Returning here keeps a failure from also raising OnSyncSuccess.
                    return;
                }
            }

            if (OnSyncSuccess != null)
            {
                OnSyncSuccess(this, new SyncManager.SyncSuccessEventArgs());
            }
        }
    }
}
