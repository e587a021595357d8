/*
 * Wraps a CognitoAdapter in game-level calls. A Facebook login stores the token under the Facebook
 * provider and synchronizes. Save merges records and then synchronizes, and Logout clears the
 * logins and, if asked, the data. The constructor subscribes to the adapter's sync events, and
 * this class re-raises them through its own events, so callers listen here rather than on the
 * adapter.
 */
using System;
using System.Collections.Generic;
using Amazon.CognitoSync.SyncManager;

namespace Normeno.SDK.Argo.Auth
{
    public class AuthFacade
    {
        public delegate void SyncConflictHandler(List<SyncManager.SyncConflict> conflicts);

        private const string FACEBOOK_PROVIDER = "graph.facebook.com";

        protected CognitoAdapter cognitoAdapter;

        public event EventHandler<SyncManager.SyncSuccessEventArgs> OnSyncSuccess;
        public event EventHandler<SyncManager.SyncFailureEventArgs> OnSyncFailure;
        public event SyncConflictHandler OnSyncConflict;

        public AuthFacade(CognitoAdapter cognitoAdapter)
        {
            this.cognitoAdapter = cognitoAdapter;
            AddListeners();
        }

        protected void AddListeners()
        {
            cognitoAdapter.OnSyncSuccess += HandleSyncSuccess;
            cognitoAdapter.OnSyncFailure += HandleSyncFailure;
        }

        public void LoginWithFacebook(string accessToken)
        {
            // The login must be stored before Synchronize, because Synchronize checks the token of
            // every stored login.
            cognitoAdapter.AddLogin(FACEBOOK_PROVIDER, accessToken);
            cognitoAdapter.Synchronize();
        }

        public void Logout(bool wipeData)
        {
            // With wipeData false only the logins go, so the local records survive into the next
            // login.
            cognitoAdapter.Clear(wipeData);
        }

        public void Save(Dictionary<string, string> records = null)
        {
            if (records != null)
            {
                cognitoAdapter.Put(records);
            }
            // Synchronize runs even when records is null, so Save() with no argument only resyncs.
            cognitoAdapter.Synchronize();
        }

        #region Callbacks
        protected void HandleSyncSuccess(object sender, SyncManager.SyncSuccessEventArgs e)
        {
            // The null check keeps a sync result with no subscriber from throwing.
            if (OnSyncSuccess != null)
            {
                OnSyncSuccess(sender, e);
            }
        }

        protected void HandleSyncFailure(object sender, SyncManager.SyncFailureEventArgs e)
        {
            if (OnSyncFailure != null)
            {
                OnSyncFailure(sender, e);
            }
        }
        #endregion
    }
}
